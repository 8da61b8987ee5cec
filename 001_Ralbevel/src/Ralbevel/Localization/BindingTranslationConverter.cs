using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using System.Collections;

namespace Ralbevel.Localization {
    /// <summary>
    /// Multi-binding converter that translates a key taken from the second bound value and fills
    /// the translation's format placeholders from the converter parameter or from the remaining
    /// bound values.
    /// </summary>
    public class BindingTranslationConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Fewer than two values give null; values[0] is never read, and a null key becomes the
            // empty string.
            if ((values == null) || values.Length < 2) {
                return null;
            }

            string key = System.Convert.ToString(values[1] ?? "");

            object result = TranslationManager.Instance.Translate(key);

            if (result is string) {
                // A string parameter is IEnumerable<char>, not IEnumerable<object>, so it falls
                // through to values.Skip(2).
                var args = (parameter as IEnumerable<object>) ?? values.Skip(2);
                var argsArray = args.ToArray();

                // unpacking for TranslationExtension parameters
                if (argsArray.Length == 1 && !(argsArray[0] is string) && argsArray[0] is IEnumerable) {
                    argsArray = ((IEnumerable)argsArray[0]).Cast<object>().ToArray();
                }

                // Example: translation "{0} files" with values [t, "Key", 3] gives "3 files"; with
                // no arguments the text is returned unformatted.
                if (argsArray.Any()) {
                    return String.Format(result.ToString(), argsArray);
                }
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
