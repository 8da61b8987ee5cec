/*
 * Exception type carrying no message, derived from VideositesException like its siblings.
 */
namespace SolteVan.Exceptions {

    public class TheSpecifiedPortalIsUnknown : VideositesException {

        public TheSpecifiedPortalIsUnknown() { }

    }

}
