/*
 * Exception type that takes a caller-supplied message passed straight to the base.
 */
namespace SolteVan.Exceptions {

    public class FatalException : VideositesException {

        public FatalException(string message) : base(message) { }

    }

}
