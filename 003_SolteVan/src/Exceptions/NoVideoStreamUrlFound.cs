/*
 * Parameterless exception type derived from VideositesException, carrying no message or data.
 */
namespace SolteVan.Exceptions {

    public class NoVideoStreamUrlFound : VideositesException {

        public NoVideoStreamUrlFound() { }

    }

}
