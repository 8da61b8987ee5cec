/*
 * Exception type with only a parameterless constructor, so it never carries a message.
 */
namespace SolteVan.Exceptions {

    public class PreviewIsNotSupported : VideositesException {

        public PreviewIsNotSupported() { }

    }

}
