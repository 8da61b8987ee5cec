using System;
using System.Security.Policy;

namespace Ralbevel.Mvvm
{
    /// <summary>
    /// Runs an action only while its target object is alive. The target is held weakly, so a
    /// subscription alone does not keep it in memory.
    /// </summary>
    public class WeakReferenceAction
    {
        private WeakReference _target;
        private Action _targetAction;

        /// <summary>
        /// Erstellt eine neue Instanz der WeakReferenceAction-Klasse
        /// </summary>
        public WeakReferenceAction(object target, Action action)
        {
            _target = new WeakReference(target);
            _targetAction = action;
        }

        public WeakReference Target { get { return _target; } }

        public void Execute()
        {
            // Prüft ob die Aktion noch vorhanden ist
            if (_targetAction != null)
            {
                // Ohne lebendes Target wird die Aktion nicht ausgeführt
                if (_target == null || !_target.IsAlive)
                {
                    return;
                }

                // Alles in Ordnung: Aktion ausführen
                _targetAction();
            }
        }

        /// <summary>
        /// After this, Execute does nothing and Target returns null, which Unregister checks before
        /// comparing.
        /// </summary>
        public void Unload()
        {
            _target = null;
            _targetAction = null;
        }
    }
}
