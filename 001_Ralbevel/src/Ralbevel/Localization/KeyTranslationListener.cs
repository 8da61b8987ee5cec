/*
 * Bindable source for one translated key with optional format arguments. Value translates again on
 * every read, and a language change raises PropertyChanged for "Value" so that bindings read it
 * again.
 */
using System;
using System.ComponentModel;

namespace Ralbevel.Localization {
    public class KeyTranslationListener : BaseTranslationListener, INotifyPropertyChanged {
        private readonly String key;
        private readonly object[] args;

        public KeyTranslationListener(string key, object[] args) {
            this.key = key;
            this.args = args;
        }

        private String Key {
            get { return this.key; }
        }

        private object[] Args {
            get { return this.args; }
        }

        public object Value {
            get {
                var result = TranslationManager.Instance.Translate(this.Key);

                // With null Args the raw translation is returned; an empty array still goes
                // through string.Format, so placeholders such as "{0}" throw a FormatException.
                if (result is string && this.Args != null) {
                    result = string.Format((string)result, this.Args);
                }

                return result;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is raised only if some handler is attached; otherwise the change is simply
        /// dropped.
        /// </summary>
        protected override void OnCultureChanged() {
            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, new PropertyChangedEventArgs("Value"));
            }
        }
    }
}
