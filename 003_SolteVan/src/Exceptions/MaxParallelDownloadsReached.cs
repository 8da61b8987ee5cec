/*
 * Parameterless exception type, distinguishable from its sibling types only by type.
 */
namespace SolteVan.Exceptions {

    public class MaxParallelDownloadsReached : VideositesException {

        public MaxParallelDownloadsReached() { }

    }

}
