/*
 * Parameterless exception type within the VideositesException hierarchy, carrying no message.
 */
namespace SolteVan.Exceptions {

    public class HdOnlySearchIsNotSupported : VideositesException {

        public HdOnlySearchIsNotSupported() { }

    }

}
