/*
 * Parameterless exception type in the VideositesException family, adding no members.
 */
namespace SolteVan.Exceptions {
    
    public class TimeRestrictedContent : VideositesException {
        
        public TimeRestrictedContent() { }
        
    }
    
}
