/*
 * Exception type whose only constructor requires a message forwarded to the base.
 */
namespace SolteVan.Exceptions {

    public class UnknownException : VideositesException {

        public UnknownException(string message) : base(message) { }

    }

}
