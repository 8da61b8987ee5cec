/*
 * Builds the purchase view model for a license. LoadData gathers license-information XML from one
 * source and fills per-currency price tables, buy and info links, and the license fields inherited
 * from LicenseViewModel. The Price, OriginalPrice and DiscountPrice properties read those tables
 * back by the current UI language's currency symbol. Sources are tried in order: a download from a
 * URL attribute on the entry assembly, cached encrypted on disk and read back from that cache when
 * the download yields nothing; then the OnLoadData delegate; then RegSys4 for registration models
 * 4 and 4.5. The first constructed instance becomes the shared Instance, loads data once and
 * re-raises Price whenever the language changes.
 */
using Ralbevel.ApplicationAssembly;
using Ralbevel.ApplicationUtils;
using Ralbevel.Currency;
using Ralbevel.Localization;
using Ralbevel.Mvvm;
using Ralbevel.Registration.RegSys4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;

namespace SyreFen.ViewModels
{
    [Locator("BuyNowViewModel")]
    public class BuyNowViewModel : LicenseViewModel
    {
        /// <summary>
        /// Optional supplier of the XML string. LoadData calls it only when the entry assembly has
        /// no license-info URL attribute. Because the constructor already runs LoadData, a delegate
        /// set afterwards takes effect only on a later LoadData call. Its getter is private, so
        /// outside code can only assign it.
        /// </summary>
        private LoadDataDelegate onLoadData = null;
        public LoadDataDelegate OnLoadData
        {
            private get { return onLoadData; }
            set { onLoadData = value; }
        }

        #region Singelton.

        /// <summary>
        /// Shared instance, assigned by the first constructor that runs, whether that happens
        /// through Instance or through a direct new.
        /// </summary>
        private static volatile BuyNowViewModel instance = null;
        private static object syncRoot = new Object();

        public static BuyNowViewModel Instance
        {
            get
            {
                // When no instance exists yet, one is built under the lock. Its constructor stores
                // itself in instance, and the assignment here stores the same object.
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        instance = new BuyNowViewModel();                        
                    }
                }
                return instance;
            }
        }

        public BuyNowViewModel() : base()
        {
            // Both tables are created before LoadData so that the parsing loops and the price
            // getters can use them. Keys are currency symbols and values are display strings.
            this.prices = new Dictionary<string, string>();
            this.discountPrices = new Dictionary<string, string>();
            
            // Only the first instance loads data and subscribes to language changes. Later
            // instances keep empty tables and fall back to the plain price field.
            if (instance == null)
            {
                instance = this;
                
                this.LoadData();
                // Price depends on the current culture's currency symbol, so a language switch
                // must re-notify bindings even though no stored value changed.
                TranslationManager.Instance.LanguageChanged += (c, e) => OnPropertyChanged("Price");
            }
        }
        #endregion
        #region Properties

        private string price;
        /// <summary>
        /// Prefers the discount table, then the regular table, then the single price set through
        /// the setter. Within a table it looks up the current language's currency symbol, and
        /// otherwise the euro entry. Example: with prices {"€": "10 €", "$": "12 $"}, no discounts
        /// and a culture symbol of "£", the result is "10 €". If no euro entry exists,
        /// FirstOrDefault yields a default pair and the result is null.
        /// </summary>
        public string Price
        {
            get
            {
                if (this.discountPrices.Count > 0)
                {
                    if (this.discountPrices.ContainsKey(TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol))
                    {
                        return this.discountPrices[TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol];
                    }
                    else
                    {
                        return this.discountPrices.Where((c) => c.Key == "€").FirstOrDefault().Value;
                    }
                }
                else if (this.prices.Count > 0)
                {
                    if (this.prices.ContainsKey(TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol))
                    {
                        return this.prices[TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol];
                    }
                    else
                    {
                        return this.prices.Where((c) => c.Key == "€").FirstOrDefault().Value;
                    }
                }
                else
                {
                    return this.price;
                }
            }
            // Stores the fallback price. The getter returns it only while both tables are empty,
            // but the notification is raised in every case.
            set
            {
                this.price = value;
                OnPropertyChanged("Price");
            }
        }

        /// <summary>
        /// Uses the same lookup as Price but ignores discounts, so a view can show the regular
        /// price next to DiscountPrice.
        /// </summary>
        public string OriginalPrice
        {
            get
            {
                if (this.prices.Count > 0)
                {
                    if (this.prices.ContainsKey(TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol))
                    {
                        return this.prices[TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol];
                    }
                    else
                    {
                        return this.prices.Where((c) => c.Key == "€").FirstOrDefault().Value;
                    }
                }
                else
                {
                    return this.price;
                }
            }
        }

        /// <summary>
        /// Returns the discount for the current currency symbol, the euro entry as a fallback, or
        /// the plain price when no discount was loaded. It never reads the regular table.
        /// </summary>
        public string DiscountPrice
        {
            get
            {
                if (this.discountPrices.Count > 0)
                {
                    if (this.discountPrices.ContainsKey(TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol))
                    {
                        return this.discountPrices[TranslationManager.Instance.CurrentLanguage.NumberFormat.CurrencySymbol];
                    }
                    else
                    {
                        return this.discountPrices.Where((c) => c.Key == "€").FirstOrDefault().Value;
                    }
                }
                else 
                {
                    return this.price;
                }
            }
        }

        /// <summary>
        /// Keyed by currency symbol. Dictionary.Add in LoadData throws on a repeated symbol, and
        /// the outer catch there turns that into a traced error that ends parsing.
        /// </summary>
        private Dictionary<string, string> prices;
        private Dictionary<string, string> discountPrices;
        /// <summary>
        /// True only when a special-offer group supplied at least one price whose currency code
        /// maps to a symbol.
        /// </summary>
        public bool DiscountAvailable
        {
            get
            {
                return this.discountPrices.Count > 0;
            }
        }

        #endregion Properties
        #region Functions

        /// <summary>
        /// Resolves the registration model, taking the parameter or, when it is Unknown, the entry
        /// assembly's attribute. It then fetches the XML from the first available source and parses
        /// it into the tables and license properties. If the model stays Unknown and no URL or
        /// delegate exists, nothing is loaded. A RegSys4 exception returns before parsing.
        /// </summary>
        public void LoadData(Ralbevel.ApplicationUtils.EMREGSYSMODEL emRegSysModel = Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelUnkown)
        {
            string result = "";
            RegSys4 regSys4Instance = null;

            if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelUnkown)
            {
                AssemblyEMRegSysVersionAttribute emRegSysVersionAttribute = (AssemblyEMRegSysVersionAttribute)System.Attribute.GetCustomAttribute(
                        System.Reflection.Assembly.GetEntryAssembly(), typeof(AssemblyEMRegSysVersionAttribute));

                if (emRegSysVersionAttribute != null)
                {
                    // Inject the EmRegSysModel dependent on the app.
                    emRegSysModel = emRegSysVersionAttribute.EMRegSysVersion;
                }

            }

            // The URL attribute takes precedence over both OnLoadData and RegSys4. When it is
            // present, those two are not consulted, even if both the download and the cache fail.
            AssemblyLicenseInfoURL licenceInfoURLAttribute = (AssemblyLicenseInfoURL)System.Attribute.GetCustomAttribute(
                    System.Reflection.Assembly.GetEntryAssembly(), typeof(AssemblyLicenseInfoURL));


            // Is there a Url to download the License Information
            if (licenceInfoURLAttribute != null)
            {
                // Download the License Information
                string url = (licenceInfoURLAttribute as AssemblyLicenseInfoURL).LicenseInfoURL;

                // An invalid URL skips both the download and the cache, which leaves result empty
                // so nothing is parsed.
                if (url.IsValidUrl())
                {
                    try
                    {
                        using (WebClient client = new WebClient())
                        {
                            // UTF-8 lets non-ASCII price text and currency symbols decode
                            // correctly.
                            client.Encoding = System.Text.Encoding.UTF8;
                            result = client.DownloadString(url);

                            // Save in APPDATA common path as file name "LicenseInfo.xml"
                            if (!result.IsNullOrWhiteSpace())
                            {
                                // A non-blank download is cached encrypted with the constant
                                // passphrase. This cache is the fallback when a later download
                                // fails.
                                using (System.IO.StreamWriter outputFile = new System.IO.StreamWriter(
                                    System.IO.Path.Combine(AppHelper.Instance.GetCommonProgramDataFolder(null, true), Constants.LICENCE_INFO_FILE_NAME)))
                                {
                                    outputFile.Write(Encryption.EncryptString(result, Constants.PASSPHRASE));
                                    outputFile.Flush();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Network failures and cache-write failures both end up here. If only the
                        // write failed, result already holds the downloaded text and the cache
                        // read below is skipped.
                        System.Diagnostics.Trace.WriteLine(String.Format("DownloadString failed: url: {0} ; Error: {1}", url, ex.Message), "AssemblyCiInformationControl" );
                    }

                    // The cached copy is read only when result is still blank after the download
                    // attempt.
                    if (result.IsNullOrWhiteSpace())
                    {
                        //
                        // Try to get from APPDATA common path from backup file
                        //
                        String fileName = System.IO.Path.Combine(AppHelper.Instance.CommonApplicationDataPath, Constants.LICENCE_INFO_FILE_NAME);

                        try
                        {
                            if (System.IO.File.Exists(fileName))
                            {
                                using (System.IO.StreamReader sr = new System.IO.StreamReader(System.IO.Path.Combine(AppHelper.Instance.CommonApplicationDataPath, Constants.LICENCE_INFO_FILE_NAME)))
                                {
                                    string line = sr.ReadToEnd();

                                    // The cache holds encrypted text, so it is decrypted with the
                                    // same passphrase used for writing before it is parsed.
                                    if (!line.IsNullOrWhiteSpace())
                                        result = Encryption.DecryptString(line, Constants.PASSPHRASE);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            System.Diagnostics.Trace.WriteLine(String.Format("DownloadString backup file read failed: url: {0} ; Error: {1}", fileName, ex.Message), "AssemblyCiInformationControl");
                        }

                    }
                }

            }
            else if (this.OnLoadData != null)
            {
                // The delegate's string is parsed exactly like downloaded XML.
                result = this.OnLoadData();
            }
            else if (emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion4 ||
                     emRegSysModel == Ralbevel.ApplicationUtils.EMREGSYSMODEL.EMRegSysModelVersion45)
            {
                // regSys4Instance stays null on the other paths. The ownership and visibility
                // checks after parsing therefore run only for data obtained through this branch.
                regSys4Instance = RegSys4.Instance;

                try
                {
                    if (RegSys4.Instance != null)
                        result = regSys4Instance.GetAvailableLicenseInfoXML();
                }
                catch (Exception ex)
                {
                    // Traced as critical and returns without parsing, so the tables and license
                    // fields keep their previous values.
                    AppHelper.Instance.Tracer.TraceEvent(System.Diagnostics.TraceEventType.Critical, 0, ex.Message);

                    return;
                }
            }


            if (!result.IsNullOrWhiteSpace())
            {
                try
                {
                    //
                    // Get the first child which should be our LicenseInformation, we search depth first like tree
                    //
                    var doc = new System.Xml.XmlDocument();
                    // A null resolver stops LoadXml from fetching external entities or DTDs.
                    doc.XmlResolver = null;
                    doc.LoadXml(result);

                    System.Xml.XmlNode xmlRoot = doc.DocumentElement;

                    // Descends through first children until it reaches an element named
                    // LicenseInformation. If there is none, it stops at the deepest first-child
                    // node, and the parsing below works from that node. Example: for
                    // <Root><LicenseInformation>…, it stops after one step.
                    while (xmlRoot.Name != "LicenseInformation" && xmlRoot.HasChildNodes)
                    {
                        xmlRoot = xmlRoot.FirstChild;
                    }

                    // When data exists, we could read it
                    var nodes = xmlRoot.ChildNodes;

                    // priceCurrencyTag collects the euro price text or a price label, which
                    // becomes the fallback for Price. prefix holds a currency-specific tag name.
                    // disPriceCurrencyTag holds the visibility condition text.
                    String priceCurrencyTag = "";
                    String prefix = String.Empty;
                    String disPriceCurrencyTag = "";

                    //
                    // Price data
                    //
                    var node1 = nodes.Item(0);

                    // The first child of LicenseInformation is treated as the regular price group.
                    // Its price entries replace whatever the table held before.
                    if (node1 != null)
                    {
                        var childNodes = node1.ChildNodes;

                        this.prices.Clear();

                        // iterate all node and set data
                        for (int i = 0; i < childNodes.Count; i++)
                        {
                            var childNode = childNodes.Item(i);

                            // Currency data                        
                            if (childNode.LocalName.StartsWith(Constants.PRICE_CURRENCY_PREFIX))
                            {
                                //set currency.
                                String currencyString = childNode.LocalName.Substring(14);

                                // Tag names starting with the price prefix carry a currency code
                                // from the fifteenth character on. Codes that GetSymbol maps to a
                                // blank symbol are skipped.
                                String currencySymbol = CurrencyCodeMapper.GetSymbol(currencyString);

                                if (!currencySymbol.IsNullOrWhiteSpace())
                                {
                                    // Appends the symbol after the amount unless the text already
                                    // contains it. For example, "9.99" with code EUR and symbol
                                    // "€" becomes "9.99 €", while "€9.99" stays as is.
                                    String priceWithCurrencySymbol = childNode.InnerText;

                                    // Check price already contains currency symbol so add it
                                    if (priceWithCurrencySymbol.Contains(currencySymbol) == false)
                                    {
                                        priceWithCurrencySymbol = String.Format("{0} {1}", priceWithCurrencySymbol, currencySymbol);
                                    }

                                    this.prices.Add(currencySymbol, priceWithCurrencySymbol);

                                    // The raw euro text is kept as the Price fallback in case the
                                    // license-status group provides no label.
                                    if (currencyString == "EUR")
                                    {
                                        priceCurrencyTag = childNode.InnerText;
                                    }
                                }
                            }
                            // Buy Url
                            else if (childNode.LocalName == Constants.BUY_URL_TAG)
                            {
                                // BuyLink can be overwritten later by a buy-URL tag in the
                                // following group.
                                this.BuyLink = childNode.InnerText;
                            }
                        }
                    }

                    //goto sibling
                    xmlRoot = xmlRoot.NextSibling;

                    // The element after LicenseInformation decides the second pass. A
                    // special-offer group fills the discount prices, and a license-status group
                    // fills the license fields. Any other element, or none, ends parsing.
                    if (xmlRoot != null && xmlRoot.Name == Constants.SPECIAL_URL_TAG_GROUP)
                    {
                        // When data exists, we could read it

                        node1 = xmlRoot.ChildNodes.Item(0);

                        var childNodes = node1.ChildNodes;

                        // Discounts are rebuilt from this group's entries using the same symbol
                        // rules as the regular prices.
                        this.discountPrices.Clear();

                        // iterate all node and set data
                        for (int i = 0; i < childNodes.Count; i++)
                        {
                            var childNode = childNodes.Item(i);

                            // Currency data                        
                            if (childNode.LocalName.StartsWith(Constants.PRICE_CURRENCY_PREFIX))
                            {
                                //set currency.
                                String currencySymbol = CurrencyCodeMapper.GetSymbol(childNode.LocalName.Substring(14));

                                if (!currencySymbol.IsNullOrWhiteSpace())
                                {
                                    String priceWithCurrencySymbol = childNode.InnerText;

                                    // Check price already contains currency symbol so add it
                                    if (priceWithCurrencySymbol.Contains(currencySymbol) == false)
                                    {
                                        priceWithCurrencySymbol = String.Format("{0} {1}", priceWithCurrencySymbol, currencySymbol);
                                    }

                                    this.discountPrices.Add(currencySymbol, priceWithCurrencySymbol);
                                }
                            }
                            // Buy Url
                            else if (childNode.LocalName == Constants.BUY_URL_TAG)
                            {
                                this.BuyLink = childNode.InnerText;
                            }
                            else if (childNode.LocalName == Constants.VISIBLE_TAG)
                            {
                                disPriceCurrencyTag = childNode.InnerText;
                            }
                        }

                    }
                    else if (xmlRoot != null && xmlRoot.Name == Constants.LICENSE_STATUS_TAG_GROUP)
                    {
                        //
                        // License Data
                        //
                        node1 = xmlRoot.ChildNodes.Item(0);

                        var childNodes = node1.ChildNodes;

                        for (int i = 0; i < childNodes.Count; i++)
                        {
                            var childNode = childNodes.Item(i);

                            // Id, name and info link are matched in one chain, and the price chain
                            // below is tested separately. A single tag is therefore checked
                            // against both chains.
                            if (childNode.LocalName == Constants.ID_TAG)
                            {
                                this.Id = childNode.InnerText;
                            }
                            else if (childNode.LocalName == Constants.NAME_TAG)
                            {
                                this.Name = childNode.InnerText;
                            }
                            else if (childNode.LocalName == Constants.INFO_URL_TAG)
                            {
                                this.InfoLink = childNode.InnerText;
                            }
                            
                            // Prices in this group go into the same regular table the first group
                            // filled. A symbol already present there makes Add throw, which ends
                            // parsing.
                            if (childNode.LocalName.StartsWith(Constants.PRICE_CURRENCY_PREFIX))
                            {
                                //set currency.
                                String currencySymbol = CurrencyCodeMapper.GetSymbol(childNode.LocalName.Substring(14));

                                if (!currencySymbol.IsNullOrWhiteSpace())
                                {
                                    String priceWithCurrencySymbol = childNode.InnerText;

                                    // Check price already contains currency symbol so add it
                                    if (priceWithCurrencySymbol.Contains(currencySymbol) == false)
                                    {
                                        priceWithCurrencySymbol = String.Format("{0} {1}", priceWithCurrencySymbol, currencySymbol);
                                    }

                                    this.prices.Add(currencySymbol, priceWithCurrencySymbol);
                                }
                            }
                            else if (childNode.LocalName == Constants.CURRENCY_CODE_TAG)
                            {
                                prefix = Constants.PRICE_CURRENCY_PREFIX + childNode.InnerText;
                            }
                            else if (childNode.LocalName == prefix)
                            {
                                this.Price = childNode.InnerText;
                            }
                            else if (childNode.LocalName == Constants.PRICE_LABEL_TAG)
                            {

                                // A price label replaces the euro text as the fallback for Price.
                                priceCurrencyTag = childNode.InnerText;
                            }
                            else if (childNode.LocalName == Constants.BUY_URL_TAG)
                            {
                                this.BuyLink = childNode.InnerText;
                            }
                            else if (childNode.LocalName == Constants.VISIBLE_TAG)
                            {
                                disPriceCurrencyTag = childNode.InnerText;
                            }
                        }

                        // Name is rebuilt from the Id, replacing any name tag read above. This
                        // rebuilt name is what RegSys4 checks for an owned license.
                        this.Name = "License" + this.Id.ToString();

                        // Price is read through its getter. When the tables hold an entry for the
                        // current symbol or for euro, the fallback is skipped.
                        if (String.IsNullOrWhiteSpace(this.Price))
                        {
                            this.Price = priceCurrencyTag;
                        }

                        // Only set when the data came from RegSys4, so ownership and visibility
                        // stay unchanged for URL or delegate sources.
                        if (regSys4Instance != null)
                        {
                            if (regSys4Instance.IsNamedLicenseAvailable(this.Name))
                            {
                                this.Bought = true;
                            }

                            if (!String.IsNullOrWhiteSpace(disPriceCurrencyTag))
                            {
                                // The visible tag's text is passed to RegSys4 as a condition, and
                                // the result of evaluating it sets Visibility.
                                this.Visibility = regSys4Instance.EvaluateCondition(disPriceCurrencyTag);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any parsing failure, including malformed XML or a duplicate currency symbol,
                    // is traced as an error. Values assigned before the failure remain in place.
                    AppHelper.Instance.Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, ex.Message);
                }

            }
        }

        #endregion Functions
    }
}
