/*
 * Message-less exception type; its type alone identifies the condition.
 */
namespace SolteVan.Exceptions {

    public class TheSpecifiedIdIsUnknown : VideositesException {

        public TheSpecifiedIdIsUnknown() { }

    }

}
