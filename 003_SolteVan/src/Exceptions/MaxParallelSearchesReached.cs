/*
 * Message-less exception type derived from VideositesException, carrying no extra state.
 */
namespace SolteVan.Exceptions {

    public class MaxParallelSearchesReached : VideositesException {

        public MaxParallelSearchesReached() { }

    }

}
