/*
 * Carries no message; catch it by type or as VideositesException.
 */
namespace SolteVan.Exceptions {

    public class DownloaderFailed : VideositesException {

        public DownloaderFailed() { }

    }

}
