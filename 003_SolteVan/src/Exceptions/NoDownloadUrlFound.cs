/*
 * Parameterless exception type; handlers catching VideositesException also receive it.
 */
namespace SolteVan.Exceptions {

    public class NoDownloadUrlFound : VideositesException {

        public NoDownloadUrlFound() { }

    }

}
