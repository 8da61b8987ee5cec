/*
 * Weak-event manager that connects TranslationManager.LanguageChanged to IWeakEventListener
 * objects without keeping them alive. One shared manager is registered per type, and WPF calls
 * StartListening and StopListening as sources gain their first listener or lose their last one.
 * Each raised event is handed to DeliverEvent, which calls each listener's ReceiveWeakEvent.
 */
using System;
using System.Windows;

namespace Ralbevel.Localization {
    public class LanguageChangedEventManager : WeakEventManager {
        public static void AddListener(TranslationManager source, IWeakEventListener listener) {
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(TranslationManager source, IWeakEventListener listener) {
            CurrentManager.ProtectedRemoveListener(source, listener);
        }

        private static LanguageChangedEventManager CurrentManager {
            get {
                Type managerType = typeof(LanguageChangedEventManager);
                // Lazily creates the single manager and registers it the first time it is used, so
                // later calls reuse the same registration.
                LanguageChangedEventManager manager = (LanguageChangedEventManager)GetCurrentManager(managerType);

                if (manager == null) {
                    manager = new LanguageChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }

        /// <summary>
        /// The cast requires the source to be a TranslationManager, as the typed AddListener and
        /// RemoveListener ensure.
        /// </summary>
        protected override void StartListening(object source) {
            ((TranslationManager)source).LanguageChanged += OnLanguageChanged;
        }

        protected override void StopListening(object source) {
            ((TranslationManager)source).LanguageChanged -= OnLanguageChanged;
        }

        void OnLanguageChanged(object sender, EventArgs e) {
            this.DeliverEvent(sender, e);
        }
    }
}
