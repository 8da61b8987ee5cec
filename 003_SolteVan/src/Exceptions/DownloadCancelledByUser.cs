/*
 * Message-less exception type derived from VideositesException, identified by type alone.
 */
namespace SolteVan.Exceptions {

    public class DownloadCancelledByUser : VideositesException {

        public DownloadCancelledByUser() { }

    }

}
