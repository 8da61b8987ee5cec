using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace Ralbevel.Localization
{
    /// <summary>
    /// Translates the application texts from one language to another.
    /// This implementation uses textual RESX file resources that must exist
    /// for all languages.
    /// </summary>
    public class ResxTranslationProvider : ITranslationProvider
    {
        private static readonly object SyncRoot = new object();
        private readonly ResourceManager _resourceManager;
        private readonly List<CultureInfo> _cultureInfos;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResxTranslationProvider" /> class.
        /// </summary>
        public ResxTranslationProvider()
        {
            _cultureInfos = new List<CultureInfo>();

            // Create a resource manager instance of the executing assemblies RESX files.
            // Get the entry assembly
            var asm = Assembly.GetEntryAssembly();
            var resourceBaseName = asm.GetName().Name + ".Properties.Resources";
            _resourceManager = new ResXResourceManager(resourceBaseName, asm, typeof(ResXResourceSet));
            LoadLanguagesFromAssembly();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ResxTranslationProvider" /> class.
        /// </summary>
        /// <param name="resourceManager">
        /// The resource manager instance.
        /// </param>
        public ResxTranslationProvider(ResourceManager resourceManager)
        {
            _cultureInfos = new List<CultureInfo>();
            _resourceManager = resourceManager;
            LoadLanguagesFromAssembly();
        }

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ResxTranslationProvider" /> class.
        /// </summary>
        /// <param name="baseName">
        /// The base name of the resource to use.
        /// </param>
        /// <param name="assembly">
        /// The Assembly that contains the textual RESX files.
        /// </param>
        public ResxTranslationProvider(string baseName, Assembly assembly)
        {
            _cultureInfos = new List<CultureInfo>();
            _resourceManager = new ResourceManager(baseName, assembly);
            LoadLanguagesFromAssembly();
        }

        private void LoadLanguagesFromAssembly()
        {
            lock (SyncRoot)
            {
                _cultureInfos.Clear();
                // In the designer a single fixed culture is offered and no resources are read.
                if ((bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(System.Windows.DependencyObject)).DefaultValue)
                {
                    _cultureInfos.Add(new CultureInfo("en-AU"));
                    return;
                }
                // Add the neutral resources language of the entry assembly
                _cultureInfos.Add(CultureInfo.CreateSpecificCulture(((NeutralResourcesLanguageAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(NeutralResourcesLanguageAttribute), false)[0]).CultureName));

                // Read all languages from the resources of this assembly, which holds the localization folder
                using (var resourceReader = new ResourceReader(typeof(ResxTranslationProvider).Assembly.GetManifestResourceStream(typeof(ResxTranslationProvider).Assembly.GetName().Name + ".g.resources")))
                {
                    foreach (System.Collections.DictionaryEntry resEntry in resourceReader)
                    {
                        var resourceKey = (string)resEntry.Key;
                        // Only the listed language codes are recognized; a Resources.<culture>.resx
                        // file for any other language is not offered as a language.
                        var keyParts = System.Text.RegularExpressions.Regex.Match(resourceKey,
                            @"localization/.*\.((cs|de|en|es|fr|it|pt|ru|zh)-\w+)\.resx$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                        if (keyParts.Success)
                        {
                            // The culture name is the part between the dots, e.g. "de-de" of
                            // "localization/resources.de-de.resx".
                            _cultureInfos.Add(new CultureInfo(keyParts.Groups[1].Value));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the translation for the given key.
        /// </summary>
        /// <param name="key">The key of the resource.</param>
        /// <returns>The translation.</returns>
        public object Translate(string key)
        {
            // Uses the current UI culture; TranslateDebug does the same lookup.
            return _resourceManager.GetString(key);
        }

        /// <summary>
        /// Gets the translation for the given key.
        /// </summary>
        /// <param name="key">The key of the resource.</param>
        /// <returns>The translation.</returns>
        public object TranslateDebug(string key)
        {
            return _resourceManager.GetString(key);
        }

        /// <summary>
        /// Determines whether the translation provider has a certain key
        /// for a certain culture.
        /// </summary>
        /// <param name="key">The key to check.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// A value indicating whether there is a translation for the
        /// certain key in the certain culture.
        /// </returns>
        public bool HasKey(string key, CultureInfo culture)
        {
            var value = _resourceManager.GetString(key, culture);
            // An empty string counts as a missing translation, just like null.
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Gets a list of all available languages.
        /// </summary>
        /// <value>
        /// A list of all languages that can be translated to.
        /// </value>
        public IList<CultureInfo> Languages
        {
            get
            {
                return _cultureInfos;
            }
        }
    }
}
