/*
 * Message-less exception type; its default Exception message applies when shown.
 */
namespace SolteVan.Exceptions {

    public class HtmlPageLookupFailed : VideositesException {

        public HtmlPageLookupFailed() { }

    }

}
