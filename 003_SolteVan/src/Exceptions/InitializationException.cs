/*
 * Exception type whose caller-supplied message is forwarded unchanged to the base constructor.
 */
namespace SolteVan.Exceptions {

    public class InitializationException : VideositesException {

        public InitializationException(string message) : base(message) { }

    }

}
