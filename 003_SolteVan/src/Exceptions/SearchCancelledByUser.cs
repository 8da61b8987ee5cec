/*
 * Parameterless exception type within the VideositesException hierarchy, holding no state.
 */
namespace SolteVan.Exceptions {

    public class SearchCancelledByUser : VideositesException {

        public SearchCancelledByUser() { }

    }

}
