/*
 * Loads every language of an XML translation file into a dictionary keyed by culture name, once at
 * construction, and answers lookups from it. Translate uses the current thread's UI culture and
 * HasKey a given culture; both go through Lookup. Lookup needs an exact culture-name match, so
 * texts stored under en-US are not found for plain en. A missing language or key gives null, which
 * HasKey reports as false.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Ralbevel.Localization
{
    /// <summary>
    /// Reads the texts from an XML file beside the assembly:
    /// &lt;Translation&gt;&lt;Language name="en-US"&gt;&lt;data name="key"&gt;&lt;value&gt;text&lt;/value&gt;&lt;/data&gt;...
    /// A missing file gives no languages and no texts.
    /// </summary>
    public class XMLTranslationProvider : ITranslationProvider
    {
        /// <summary>
        /// Outer key is the normalized CultureInfo.Name; the inner dictionary maps each data name
        /// to its value text.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> _texts = new Dictionary<string, Dictionary<string, string>>();

        public XMLTranslationProvider(string path, Assembly assembly)
        {
            var file = Path.Combine(Path.GetDirectoryName(assembly.Location), path);
            if (!File.Exists(file))
                return;
            foreach (var language in XDocument.Load(file).Root.Elements("Language"))
            {
                // Going through CultureInfo makes "EN-us" and "en-US" one key. A repeated Language
                // name overwrites the earlier entry, whereas a repeated data name within one
                // language makes ToDictionary throw.
                _texts[new CultureInfo(language.Attribute("name").Value).Name] =
                    language.Elements("data").ToDictionary(data => data.Attribute("name").Value, data => data.Element("value").Value);
            }
        }

        public object Translate(string key)
        {
            return Lookup(key, Thread.CurrentThread.CurrentUICulture);
        }

        public bool HasKey(string key, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(Lookup(key, culture));
        }

        public IList<CultureInfo> Languages
        {
            get { return _texts.Keys.Select(name => new CultureInfo(name)).ToList(); }
        }

        private string Lookup(string key, CultureInfo culture)
        {
            Dictionary<string, string> texts;
            string text;
            return _texts.TryGetValue(culture.Name, out texts) && texts.TryGetValue(key, out text) ? text : null;
        }
    }
}
