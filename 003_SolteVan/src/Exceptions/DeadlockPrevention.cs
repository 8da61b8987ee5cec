/*
 * Parameterless exception type; callers distinguish it only by its type.
 */
namespace SolteVan.Exceptions {

    public class DeadlockPrevention : VideositesException {

        public DeadlockPrevention() { }

    }

}
