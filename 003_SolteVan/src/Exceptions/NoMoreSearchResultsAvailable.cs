/*
 * Message-less exception type in the VideositesException family, holding no data.
 */
namespace SolteVan.Exceptions {

    public class NoMoreSearchResultsAvailable : VideositesException {

        public NoMoreSearchResultsAvailable() { }

    }

}
