/*
 * Base class for objects that must react when the UI language changes. Each instance subscribes
 * through LanguageChangedEventManager when it is constructed, turns the weak-event delivery into a
 * call to the subclass's OnCultureChanged, and stops receiving events once Dispose unsubscribes
 * it.
 */
using System;
using System.Windows;

namespace Ralbevel.Localization {
    public abstract class BaseTranslationListener : IWeakEventListener, IDisposable {
        protected BaseTranslationListener() {
            // Reading Instance here can build the shared manager and choose its provider before
            // the first listener is attached.
            LanguageChangedEventManager.AddListener(TranslationManager.Instance, this);
        }

        #region IWeakEventListener Members

        /// <summary>
        /// Returns true only for events from LanguageChangedEventManager, so events from any other
        /// manager are reported as not handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
            if (managerType == typeof(LanguageChangedEventManager)) {
                this.OnCultureChanged();
                return true;
            }
            return false;
        }

        #endregion

        #region IDisposable Members

        public void Dispose() {
            LanguageChangedEventManager.RemoveListener(TranslationManager.Instance, this);
            GC.SuppressFinalize(this);
        }

        #endregion

        protected abstract void OnCultureChanged();
    }
}
