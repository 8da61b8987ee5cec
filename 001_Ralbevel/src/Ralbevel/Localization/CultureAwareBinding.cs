using System.Windows.Data;
using System.Globalization;

namespace Ralbevel.Localization {
    /// <summary>
    /// Binding whose ConverterCulture is the current culture captured when the binding is created;
    /// culture changes made later are not picked up.
    /// </summary>
    public class CultureAwareBinding : Binding {
        public CultureAwareBinding() {
            ConverterCulture = CultureInfo.CurrentCulture;
        }

        public CultureAwareBinding(string path) : base(path) {
            ConverterCulture = CultureInfo.CurrentCulture;
        }
    }
}
