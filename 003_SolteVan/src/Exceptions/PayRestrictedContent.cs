/*
 * Message-less exception type; it adds nothing beyond its distinct type.
 */
namespace SolteVan.Exceptions {

    public class PayRestrictedContent : VideositesException {

        public PayRestrictedContent() { }

    }

}
