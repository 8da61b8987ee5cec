/*
 * Message-less exception type caught by type or as VideositesException.
 */
namespace SolteVan.Exceptions {
    
    public class PrivateRestrictedContent : VideositesException {
        
        public PrivateRestrictedContent() { }
        
    }

}
