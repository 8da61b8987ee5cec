/*
 * Defines a contract for running an action on one untyped argument.
 */
namespace DALVAVEX.Maine.Licensing
{
    internal interface IParameterizedAction
    {
        void ExecuteWithParameter(object parameter);
    }
}
