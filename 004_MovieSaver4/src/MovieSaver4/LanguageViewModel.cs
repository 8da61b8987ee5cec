using System.Collections.Generic;
using System.Globalization;
using Ralbevel.Localization;

namespace MovieSaver4
{
    /// <summary>
    /// Language list and current language of the TranslationManager for the settings' language combo.
    /// </summary>
    public class LanguageViewModel
    {
        public IEnumerable<CultureInfo> Languages
        {
            get { return TranslationManager.Instance.Languages; }
        }

        public CultureInfo CurrentLanguage
        {
            get { return TranslationManager.Instance.CurrentLanguage; }
            set { TranslationManager.Instance.CurrentLanguage = value; }
        }
    }
}
