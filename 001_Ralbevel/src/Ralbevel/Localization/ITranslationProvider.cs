using System.Collections.Generic;
using System.Globalization;

namespace Ralbevel.Localization
{
    /// <summary>
    /// A source of translated texts that TranslationManager reads.
    /// </summary>
    public interface ITranslationProvider
    {
        object Translate(string key);

        bool HasKey(string key, CultureInfo culture);

        IList<CultureInfo> Languages { get; }
    }

    /// <summary>
    /// Fixed texts of the translation layer.
    /// </summary>
    public static class CustomTranslationRes
    {
        public const string RegValueUILanguage = "UILanguage";
        public const string TraceWarning_ProviderDoesntSupportLang = "The translation provider does not support the language {0}.";
        public const string TraceWarning_LocalizationMissing = "No translation for the key '{0}'.";
        public const string UndefinedTranslation = "!{0}!";
    }
}
