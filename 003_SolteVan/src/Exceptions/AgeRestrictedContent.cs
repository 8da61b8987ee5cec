/*
 * Message-less exception type, caught by type within the VideositesException family.
 */
namespace SolteVan.Exceptions {
    
    public class AgeRestrictedContent : VideositesException {
        
        public AgeRestrictedContent() { }
        
    }
    
}
