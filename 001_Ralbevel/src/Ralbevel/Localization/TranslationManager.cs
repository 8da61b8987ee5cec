/*
 * Holds the process-wide translation state. A lazily built shared instance chooses a provider from
 * an attribute on the entry assembly, restores the saved UI language from the registry or falls
 * back to a default, and serves lookups. Setting CurrentLanguage switches both thread cultures,
 * stores the choice and raises LanguageChanged, which LanguageChangedEventManager passes on to
 * weak listeners.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Threading;
using System.Linq;
using System.Resources;
using System.Reflection;
using Ralbevel.ApplicationUtils;
using System.Windows;
using Microsoft.Win32;

namespace Ralbevel.Localization {
    public class TranslationManager {

        /// <summary>
        /// Volatile, so a reference published inside the lock is seen by threads that read it
        /// outside the lock.
        /// </summary>
        private static volatile TranslationManager instance;
        private static object syncRoot = new Object();

        private bool isInDesignMode;
        public bool IsInDesignMode {
            get { return isInDesignMode; }
            set { isInDesignMode = value; }
        }

        public event EventHandler LanguageChanged;

        public CultureInfo CurrentLanguage {
            get { return Thread.CurrentThread.CurrentUICulture; }
            set {
                // Null, or a culture whose name matches the current UI culture, is ignored, so
                // selecting the active language again writes nothing and raises no event; a
                // supported culture sets both thread cultures, saves its name and then notifies
                // listeners.
                if (value != null && value.Name != Thread.CurrentThread.CurrentUICulture.Name) {
                    IList<CultureInfo> languageList = TranslationManager.instance.TranslationProvider.Languages;
                    if (languageList.Contains(value)) {
                        Thread.CurrentThread.CurrentUICulture = value;
                        Thread.CurrentThread.CurrentCulture = value;

                        AppHelper.Instance.SetRegistryString("", CustomTranslationRes.RegValueUILanguage, value.Name);
                        OnLanguageChanged();                        
                    } else {
                        // An unsupported culture is logged and then replaced by en-US, then de-DE,
                        // then the first listed language, by assigning this property again; if the
                        // list is empty, the null from FirstOrDefault makes that assignment do
                        // nothing.
                        Trace.TraceWarning(String.Format(CustomTranslationRes.TraceWarning_ProviderDoesntSupportLang, value.NativeName));

                        if (languageList.Contains(new CultureInfo("en-US"))) {
                            TranslationManager.instance.CurrentLanguage = new CultureInfo("en-US");
                        } else if (languageList.Contains(new CultureInfo("de-DE"))) {
                            TranslationManager.instance.CurrentLanguage = new CultureInfo("de-DE");
                        } else {
                            TranslationManager.instance.CurrentLanguage = TranslationManager.instance.Languages.FirstOrDefault();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives an empty new list when no provider is set, so callers can enumerate it without
        /// checking for null.
        /// </summary>
        public IList<CultureInfo> Languages {
            get {
                if (TranslationProvider != null)
                    return TranslationProvider.Languages;
                return new List<CultureInfo>();
            }
        }

        public static TranslationManager Instance {
            get
            {
                // The instance is rebuilt whenever it or its provider is null, so clearing
                // TranslationProvider makes the next access redo provider selection and language
                // restoration.
                if (TranslationManager.instance == null || TranslationManager.instance.TranslationProvider == null) {
                    lock (syncRoot) {
                        TranslationManager.instance = new TranslationManager();
                        // An Xml value of this entry-assembly attribute selects
                        // Translation/Translation.xml; any other value, or a missing attribute,
                        // selects the resx provider.
                        AssemblyTranslationProvider attr = (AssemblyTranslationProvider)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTranslationProvider));

                        if (attr != null) {
                            if (attr.TranslationProvider == TranslationProviderType.Xml) {
                                TranslationManager.instance.TranslationProvider = new XMLTranslationProvider("Translation/Translation.xml", Assembly.GetEntryAssembly());
                            } else {
                                TranslationManager.instance.TranslationProvider = new ResxTranslationProvider();
                                if (TranslationManager.instance.TranslationProvider == null) {
                                    TranslationManager.instance.TranslationProvider = new ResxTranslationProvider("Translation/Translation.xml", Assembly.GetEntryAssembly());
                                    if (TranslationManager.instance.TranslationProvider == null) {
                                        throw new Exception("Could not find any translation provider");
                                    }
                                }
                            }
                        } else {
                            TranslationManager.instance.TranslationProvider = new ResxTranslationProvider();
                            if (TranslationManager.instance.TranslationProvider == null) {
                                TranslationManager.instance.TranslationProvider = new ResxTranslationProvider("Translation/Translation.xml", Assembly.GetEntryAssembly());
                                if (TranslationManager.instance.TranslationProvider == null) {
                                    throw new Exception("Could not find any translation provider");
                                }
                            }
                        }

                        if (TranslationManager.instance.TranslationProvider == null) {
                            throw new Exception("Could not find any translation provider");
                        }

                        // Reads the same value name that the CurrentLanguage setter writes,
                        // passing the current-user and local-machine hives in that order.
                        string value = AppHelper.Instance.GetRegistryString("", CustomTranslationRes.RegValueUILanguage, null, new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine });

                        // Without a saved name, the neutral resources language is widened to a
                        // specific culture ("en" becomes "en-US"), or else the thread's UI culture
                        // name is used.
                        if (string.IsNullOrEmpty(value)) {
                            NeutralResourcesLanguageAttribute nrla = (NeutralResourcesLanguageAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(NeutralResourcesLanguageAttribute));
                            if (nrla != null) {
                                value = CultureInfo.CreateSpecificCulture(nrla.CultureName).Name;
                            } else {
                                value = Thread.CurrentThread.CurrentUICulture.Name;
                            }
                        }

                        if (!string.IsNullOrEmpty(value)) {
                            IList<CultureInfo> languageList = TranslationManager.instance.TranslationProvider.Languages;

                            bool hasCulture = false;


                            foreach (var lang in languageList) {
                                // The comparison ignores case, so a stored "de-de" matches a
                                // listed de-DE and is then applied through the setter.
                                if (string.Compare(lang.ToString(), value, true) == 0) {
                                    TranslationManager.instance.CurrentLanguage = new CultureInfo(value);
                                    hasCulture = true;
                                    break;
                                }
                            }

                            // With no match, the thread's UI culture is kept if it is supported,
                            // otherwise de-DE is used, otherwise the first listed language.
                            if (!hasCulture) {

                                if (languageList.Contains(Thread.CurrentThread.CurrentUICulture)) {
                                    TranslationManager.instance.CurrentLanguage = Thread.CurrentThread.CurrentUICulture;
                                } else if (languageList.Contains(new CultureInfo("de-DE"))) {
                                    TranslationManager.instance.CurrentLanguage = new CultureInfo("de-DE");
                                } else {
                                    TranslationManager.instance.CurrentLanguage = languageList.FirstOrDefault();
                                }
                            }

                        } else throw new Exception("Culture is not set!");
                    }
                }
                return TranslationManager.instance;
            }
        }

        public ITranslationProvider TranslationProvider { get; set; }

        private void OnLanguageChanged() {
            if (LanguageChanged != null) {
                LanguageChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns null when the translation is not a string; otherwise each literal backslash-n
        /// pair becomes a real line break.
        /// </summary>
        public String GetString(String key) {
            var str = Translate(key) as string;
            if ((str != null) && (str.Length > 0)) {
                str = str.Replace(@"\n", "\n");
            }
            return str;
        }

        /// <summary>
        /// A translation that is not a string makes GetString return null, and String.Format throws
        /// ArgumentNullException for a null format.
        /// </summary>
        public String FormatTranslation(String value, params object[] args) {
            return String.Format(GetString(value), args);
        }

        /// <summary>
        /// Never returns null: a missing provider, or a null result that is traced, gives
        /// UndefinedTranslation formatted with the key.
        /// </summary>
        public Object Translate(string key) {
            // design mode and no provider set
            if (this.TranslationProvider == null && TranslationManager.Instance.IsInDesignMode) {
                TranslationManager.Instance.TranslationProvider = new XMLTranslationProvider("Translation/Translation.xml", Assembly.GetEntryAssembly());
            }

            if (this.TranslationProvider != null) {
                object result = this.TranslationProvider.Translate(key);
                if (result != null) {
                    return result;
                } else {
                    Trace.WriteLine(String.Format(CustomTranslationRes.TraceWarning_LocalizationMissing, key));
                }
            }

            return String.Format(CustomTranslationRes.UndefinedTranslation, key);
        }

        public bool HasKey(String key, CultureInfo culture) {
            // Checks the key for the given culture, not for CurrentLanguage.
            return this.TranslationProvider.HasKey(key, culture);
        }

    }
}
