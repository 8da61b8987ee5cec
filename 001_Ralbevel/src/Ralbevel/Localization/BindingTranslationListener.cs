/*
 * Weak language-change listener that refreshes one binding's target, so a converter such as
 * BindingTranslationConverter runs again with the new language.
 */
using System.Windows.Data;

namespace Ralbevel.Localization {
    public class BindingTranslationListener : BaseTranslationListener {

        private BindingExpressionBase bindingExpression;

        public void SetBinding(BindingExpressionBase bindingExpression) {
            this.bindingExpression = bindingExpression;
        }

        protected override void OnCultureChanged() {
            try {
                // Before SetBinding is called this does nothing, and any exception thrown while
                // updating the target is swallowed.
                this.bindingExpression?.UpdateTarget();
            } catch {
                // ignore
            }
        }
    }
}
