using System;
using DALVAVEX.Maine.Licensing;

namespace Ralbevel.Mvvm
{
    /// <summary>
    /// A WeakReferenceAction whose action takes the sent notification.
    /// </summary>
    public class WeakReferenceAction<T> : WeakReferenceAction, IParameterizedAction
    {
        private Action<T> _parameterAction;

        public WeakReferenceAction(object target, Action<T> action)
            : base(target, null)
        {
            _parameterAction = action;
        }

        public void ExecuteWithParameter(object parameter)
        {
            // Runs like Execute: not after Unload, not once the target is collected.
            if (Target != null && Target.IsAlive)
            {
                _parameterAction((T)parameter);
            }
        }
    }
}
