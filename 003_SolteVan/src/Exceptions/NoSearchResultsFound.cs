/*
 * Exception type offering both a message-less constructor and one forwarding a message.
 */
namespace SolteVan.Exceptions {

    public class NoSearchResultsFound : VideositesException {

        public NoSearchResultsFound() { }

        public NoSearchResultsFound(string message) : base(message) { }

    }

}
