using System;
using System.ComponentModel;
using System.Windows;

namespace Ralbevel.Localization {
    /// <summary>
    /// Bindable translation of one key. It registers for language changes when constructed and
    /// announces "Value" so bindings read it again, and disposing it unregisters it and detaches
    /// every PropertyChanged handler.
    /// </summary>
    public class TranslationData : IWeakEventListener, INotifyPropertyChanged, IDisposable {
        private String key;

        public TranslationData(String key) {
            this.key = key;
            LanguageChangedEventManager.AddListener(TranslationManager.Instance, this);
        }

        /// <summary>
        /// The finalizer passes false, which skips all cleanup, because only the disposing branch
        /// does any work.
        /// </summary>
        ~TranslationData() {
            this.Dispose(false);
        }

        protected virtual void Dispose(Boolean disposing) {
            if (disposing) {
                LanguageChangedEventManager.RemoveListener(TranslationManager.Instance, this);
                if (this.PropertyChanged != null) {
                    // Each delegate in the invocation list is removed one at a time, which leaves
                    // the event with no subscribers.
                    foreach (Delegate d in this.PropertyChanged.GetInvocationList()) {
                        this.PropertyChanged -= (PropertyChangedEventHandler)d;
                    }
                }
            }
        }

        #region IDisposable Members

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public Object Value {
            // Translated again on every read; the setter discards any value assigned to it.
            get { return TranslationManager.Instance.Translate(this.key); }
            set { }
        }

        /// <summary>
        /// Returns true only for language-change events, which it turns into a "Value" change
        /// notification.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, Object sender, EventArgs e) {
            if (managerType == typeof(LanguageChangedEventManager)) {
                this.OnCultureChanged(sender, e);
                return true;
            }

            return false;
        }

        private void OnCultureChanged(object sender, EventArgs e) {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs("Value"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
