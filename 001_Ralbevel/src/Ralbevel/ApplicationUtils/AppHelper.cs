/*
 * Gathers product identity for the running program from the entry assembly's attributes and from
 * an optional setup version XML file in the base directory. From these it derives one relative
 * registry path and one relative data folder path per product. The private constructor runs once
 * from the static constructor and is exposed as Instance; it opens or creates the product's
 * settings key under the current user and keeps that handle for all later writes. Registry readers
 * search the same path under one or more roots, and the folder helpers join the data path to the
 * user or machine application data folders. Tracing, help lookup and profile copying build on
 * these paths, and because construction runs inside the static constructor, any exception it
 * throws reaches the caller on first use of the type.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.Remoting;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using System.Xml;


using Ralbevel.TraceListener;
using Ralbevel.Common;
using Ralbevel.Exceptions;

using Ralbevel.IO;
using Ralbevel.Commandline;
using Microsoft.Win32;

namespace Ralbevel.ApplicationUtils
{
    #region Helper Class "AppHelper"

    public partial class AppHelper
    {
        #region Private Members

        /// <summary>
        /// Full company text from AssemblyCompanyAttribute; m_sProductCompany below holds the same
        /// text with a legal form suffix removed, and that shorter form is the one built into every
        /// registry and folder path.
        /// </summary>
        string m_sProductManufacturer = null;
        string m_sProductCompany = null;
        string m_sProductTitle = null;
        string m_sProductID = null;
        string m_sProductCopyright = null;
        string m_sProductTrademark = null;
        /// <summary>
        /// The setup and product versions come only from the setup version XML; they stay null when
        /// the file is absent or the node is missing.
        /// </summary>
        string m_sSetupVersion = null;
        string m_sProductVersion = null;
        /// <summary>
        /// Set first from the assembly attribute, then overwritten by the XML node when the file
        /// provides one.
        /// </summary>
        string m_sSetupUpgradeCode = null;
        /// <summary>
        /// Writable handle to the product settings key under the current user; set_RegistryValue
        /// uses it as the base for every write, and only the finalizer closes it.
        /// </summary>
        RegistryKey m_myRegistryRootCurrentUser = null;
        /// <summary>
        /// Source built by SetTracing; null before the first setup and after a failed one, which
        /// makes Tracer try again.
        /// </summary>
        TraceSource m_trace = null;
        /// <summary>
        /// Relative key path such as Software\Company\Title\Settings; every registry read resolves
        /// its section under this path in whichever root it searches.
        /// </summary>
        string m_sRegistryPath = null;
        /// <summary>
        /// Relative company\product folder path, joined with a special folder by
        /// ApplicationDataPath and CommonApplicationDataPath.
        /// </summary>
        string m_sAppDataPathCommon = null;



        #endregion


        #region Ctor

        /// <summary>
        /// Fills the identity fields in order: attributes, then XML overrides, then the naming
        /// feature that picks the paths, and finally the registry key. Later steps depend on
        /// earlier ones, so the title and company must already be read before the paths are formed.
        /// </summary>
        private AppHelper()
        {

            // ProductManufacturer 
            // Company: manufacturer without legal form suffix
            AssemblyCompanyAttribute myAttributeAssemblyCompany = (AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCompanyAttribute));
            // Without the attribute, both the manufacturer and the company stay null.
            if(myAttributeAssemblyCompany != null)
            {
                m_sProductManufacturer = myAttributeAssemblyCompany.Company;
                // Each Replace removes every occurrence, not only a trailing one: "Example Ltd"
                // becomes "Example", and "Example Inc. Tools" becomes "Example Tools".
                m_sProductCompany = myAttributeAssemblyCompany.Company.Replace(" GmbH", "").Replace(" Ltd", "").Replace(" Inc.", "").Trim();
            }

			// ProductTitle 
            AssemblyTitleAttribute myAttributeAssemblyTitle = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTitleAttribute));
            if(myAttributeAssemblyTitle != null)
            {
                m_sProductTitle = myAttributeAssemblyTitle.Title;
            }
			
			// ProductID
			// taken from the assembly description
            AssemblyDescriptionAttribute myAttributeAssemblyDescription = (AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyDescriptionAttribute));
            if(myAttributeAssemblyDescription != null)
            {
                m_sProductID = myAttributeAssemblyDescription.Description;
            }



            AssemblyCopyrightAttribute myAttributeAssemblyCopyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCopyrightAttribute));
            if (myAttributeAssemblyCopyright != null)
            {
                m_sProductCopyright = myAttributeAssemblyCopyright.Copyright;
            }
            else if (!string.IsNullOrWhiteSpace(m_sProductCompany))
            {
                m_sProductCopyright = String.Format("Copyright © {0} {1}", System.DateTime.Now.Year.ToString(), m_sProductCompany );
            }
			

            AssemblyTrademarkAttribute myAttributeAssemblyTrademark = (AssemblyTrademarkAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTrademarkAttribute));
            if (myAttributeAssemblyTrademark != null)
            {
                m_sProductTrademark = myAttributeAssemblyTrademark.Trademark;
            }


            // obtain Product Upgrade Code from Assembly
            // assembly setup upgrade code
            // used for registry path to settings
            AssemblySetupUpgradeCode myAttributeSetupUpgradeCode = (AssemblySetupUpgradeCode)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblySetupUpgradeCode));
            // The upgrade code is taken from the attribute first so that it survives when the XML
            // lacks the node.
            if (myAttributeSetupUpgradeCode != null)
            {
                m_sSetupUpgradeCode = myAttributeSetupUpgradeCode.SetupUpgradeCode;
            }

            // try get product setup version from vdproj
            String SetupVersionFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.FILE_NAME_SETUP_VERSION_XML);
            // When the file is present, each of its three nodes is read separately; when it is
            // absent, the else branch may refuse to run at all.
            if (File.Exists(SetupVersionFileName))
            {
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(SetupVersionFileName);
                    XmlElement root = doc.DocumentElement;
                    if (root != null)
                    {
                        try
                        {
                            // SelectSingleNode returns null when no element matches, and reading
                            // InnerText on null throws; the catch then keeps the field's earlier
                            // value. Separate try blocks mean a missing Version does not stop
                            // SetupVersion or SetupUpgradeCode from being read. "//Version"
                            // matches the first such element anywhere in the document.
                            m_sProductVersion = root.SelectSingleNode("//Version").InnerText;
                        }
                        catch (Exception ver_ex)
                        {
                            Trace.WriteLine(String.Format("ERROR: unable read Version: {0}", ver_ex.Message), "Ralbevel.ApplicationUtils.AppHelper");
                        }

                        try
                        {
                            m_sSetupVersion = root.SelectSingleNode("//SetupVersion").InnerText;
                        }
                        catch (Exception use_ex)
                        {
                            Trace.WriteLine(String.Format("ERROR: unable read SetupVersion: {0}", use_ex.Message), "Ralbevel.ApplicationUtils.AppHelper");
                        }

                        try
                        {
                            // Replaces the attribute's upgrade code only when the node exists and
                            // can be read.
                            m_sSetupUpgradeCode = root.SelectSingleNode("//SetupUpgradeCode").InnerText;
                        }
                        catch (Exception uc_ex)
                        {
                            Trace.WriteLine(String.Format("ERROR: unable read SetupUpgradeCode: {0}", uc_ex.Message), "Ralbevel.ApplicationUtils.AppHelper");
                        }

                    }
                }
                catch (Exception doc_ex)
                {
                    // A file that cannot be loaded or parsed leaves all three fields as they were
                    // before.
                    Trace.WriteLine(String.Format("ERROR: Could not open setup version file: {0}", doc_ex.Message), "Ralbevel.ApplicationUtils.AppHelper");
                }
            }
            else
            {
                // Hint: Setup Version.xml ist immer vorhanden bei Serviceprogramme in ClickOne SubDir!

                if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
                {
                    // Reached only outside the WPF designer, where the default of the
                    // IsInDesignMode metadata is false. For entry assemblies marked with model
                    // version 4 or 45 the XML file is mandatory, so its absence throws
                    // MissingComponentException; because this runs in the static constructor,
                    // callers receive it wrapped in a TypeInitializationException.
                    AssemblyEMRegSysVersionAttribute attr_emregsysversion = (AssemblyEMRegSysVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyEMRegSysVersionAttribute));
                    if (attr_emregsysversion != null)
                    {
                        if (attr_emregsysversion.EMRegSysVersion == EMREGSYSMODEL.EMRegSysModelVersion4 ||
                            attr_emregsysversion.EMRegSysVersion == EMREGSYSMODEL.EMRegSysModelVersion45 )
                        {
                            throw new MissingComponentException(Constants.FILE_NAME_SETUP_VERSION_XML, ActionType.OfferRepairAndOrUpdateFromBugreport);
                        }
                    }
                }
            }


            // evaluate if assembly has features for application settings etc.
            AssemblyUseFeaturesAttribute myAttributeAssemblyUseFeatures = (AssemblyUseFeaturesAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyUseFeaturesAttribute));
            // Each listed feature overwrites both paths, so when several are listed, the last one
            // in the array decides the naming.
            if (myAttributeAssemblyUseFeatures != null)
            {
                if (myAttributeAssemblyUseFeatures.UseFeatures != null && myAttributeAssemblyUseFeatures.UseFeatures.Length>0)
                {
                    String sProductTitleCamelCase = null;

                    foreach (USE_FEATURES uf in myAttributeAssemblyUseFeatures.UseFeatures)
                    {

                        switch (uf)
                        {

                            case USE_FEATURES.USE_PRODUCTID_FOR_SETTINGS:
                                // The title must be non-null because Replace is called on it.
                                // Example: company "Example", title "My.Tool", ID "X7" gives
                                // Software\Example\MyTool X7\Settings and Example\MyTool X7.
                                sProductTitleCamelCase = m_sProductTitle.Replace(".", "");
                                m_sRegistryPath = String.Format(@"Software\{0}\{1} {2}\Settings", m_sProductCompany, sProductTitleCamelCase, m_sProductID);
                                m_sAppDataPathCommon = Path.Combine(m_sProductCompany, String.Format(@"{0} {1}", sProductTitleCamelCase, m_sProductID));
                                break;

                            case USE_FEATURES.USE_PRODUCTCODE_FOR_SETTINGS:
                                sProductTitleCamelCase = m_sProductTitle.Replace(".", "");
                                // A blank upgrade code, after both the attribute and the XML have
                                // been consulted, throws under this feature whatever the model
                                // version is.
                                if (String.IsNullOrWhiteSpace(m_sSetupUpgradeCode))
                                {
                                    throw new MissingComponentException(Constants.FILE_NAME_SETUP_VERSION_XML, ActionType.OfferRepairAndOrUpdateFromBugreport);
                                }
                                m_sRegistryPath = String.Format(@"Software\{0}\{1} {2}\Settings", m_sProductCompany, sProductTitleCamelCase, m_sSetupUpgradeCode);
                                m_sAppDataPathCommon = Path.Combine(m_sProductCompany, String.Format(@"{0} {1}", sProductTitleCamelCase, m_sSetupUpgradeCode));
                                break;

                            default:
                                // fallback
                                m_sRegistryPath = String.Format(@"Software\{0}\{1}\Settings", m_sProductCompany, m_sProductTitle);
                                m_sAppDataPathCommon = Path.Combine(m_sProductCompany, m_sProductTitle);
                                break;



                        }

                    }

                }
                else
                {
                    // fallback...
                    m_sRegistryPath = String.Format(@"Software\{0}\{1}\Settings", m_sProductCompany, m_sProductTitle);
                    // An empty feature list falls back to the same company\title naming as the
                    // default case.
                    m_sAppDataPathCommon = Path.Combine(m_sProductCompany, m_sProductTitle);
                }

            }
            else
            {
                // features not set in assembly
                m_sRegistryPath = String.Format(@"Software\{0}\{1}\Settings", m_sProductCompany, m_sProductTitle);
                // No feature attribute at all also leads to the company\title naming.
                m_sAppDataPathCommon = Path.Combine(m_sProductCompany, m_sProductTitle);
            }



            // open product entrypoint in registry
            m_myRegistryRootCurrentUser = Registry.CurrentUser.OpenSubKey(m_sRegistryPath, true);

            // OpenSubKey returns null for a missing key. CreateSubKey then creates the whole path,
            // including missing parent keys, and returns a writable key that stays open for
            // set_RegistryValue.
            if (m_myRegistryRootCurrentUser == null)
            {
                m_myRegistryRootCurrentUser = Registry.CurrentUser.CreateSubKey(m_sRegistryPath);
            }


        }
        /// <summary>
        /// Closes the product key the constructor left open; this happens only when the garbage
        /// collector finalizes the instance.
        /// </summary>
        ~AppHelper()
        {
            if (m_myRegistryRootCurrentUser != null)
                m_myRegistryRootCurrentUser.Close();
        }

        /// <summary>
        /// Runs once per AppDomain before the first member access. If the constructor throws, the
        /// type stays unusable in that domain, and every later access raises
        /// TypeInitializationException.
        /// </summary>
        static AppHelper()
        {
            Instance = new AppHelper();
        }


        #endregion


        #region Properties
        /// <summary>
        /// Product Title (short name)
        /// </summary>
        public string ProductTitle
        {
            get
            {
                return m_sProductTitle;
            }
        }
        
        /// <summary>
        /// Product ID (from the assembly description)
        /// </summary>
        public string ProductID
        {
            get
            {
                return m_sProductID;
            }
        }

        /// <summary>
        /// Product Manufacturer
        /// </summary>
        public string ProductManufacturer
        {
            get
            {
                return m_sProductManufacturer;
            }
        }

        /// <summary>
        /// Product Copyright
        /// </summary>
        public string ProductCopyright
        {
            get
            {
                return m_sProductCopyright;
            }
        }

        /// <summary>
        /// Product Trademark
        /// </summary>
        public string ProductTrademark
        {
            get
            {
                return m_sProductTrademark;
            }
        }

        /// <summary>
        /// Product Version
        /// </summary>
        public string ProductVersion
        {
            get
            {
                // Null unless the setup version XML supplied a Version node.
                return m_sProductVersion;
            }
        }

        /// <summary>
        /// Setup Version
        /// </summary>
        public string SetupVersion
        {
            get
            {
                return m_sSetupVersion;
            }
        }

        /// <summary>
        /// Product SetupUpgradeCode
        /// </summary>
        public string SetupUpgradeCode
        {
            get
            {
                return m_sSetupUpgradeCode;
            }
        }


        /// <summary>
        /// Registry path
        /// </summary>
        public string RegistryPath
        {
            get
            {
                return m_sRegistryPath;
            }
        }



        /// <summary>
        /// AppDataPath
        /// </summary>
        public string ApplicationDataPath
        {
            get
            {
                // Computed on every access from the roaming per-user folder and the relative
                // product path; the folder is not created here.
                return (Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), m_sAppDataPathCommon));
            }
        }
        /// <summary>
        /// ProgramDataPath
        /// </summary>
        public string CommonApplicationDataPath
        {
            get
            {
                // Machine-wide counterpart of ApplicationDataPath; also not created on disk.
                return (Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), m_sAppDataPathCommon));
            }
        }

        /// <summary>
        /// RunAtWindows Startup (registry)
        /// </summary>
        public bool RunAtWindowsStartup
        {
            get
            {
                // Returns true when a Run value named after the product title exists, whatever its
                // content; the stored path is not compared with the current executable. A missing
                // Run key yields false.
                using (RegistryKey helper_regKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                {
                    if (helper_regKey == null) return false;
                    if (helper_regKey.GetValue(this.ProductTitle) == null) return false;
                    return true;
                }
            }
            set
            {
                // The using statement's body is the if statement. When the Run key is missing,
                // setting the property does nothing; true writes the entry assembly's location,
                // and false deletes the value without error if it is absent.
                using (RegistryKey helper_regKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true))
                if (helper_regKey != null)
                {
                    if (value == true)
                        helper_regKey.SetValue(this.ProductTitle, Assembly.GetEntryAssembly().Location);
                    else
                        helper_regKey.DeleteValue(this.ProductTitle, false);
                }
            }
        }



        /// <summary>
        /// Set up Trace
        /// </summary>
        /// <param name="LogLevel">The Log Level as Trace Level</param>
        /// <param name="nFileSizeInBytes">The maximum size of a Logfile befor a backup file is used</param>
        /// <param name="sLogFile">The Name of the Logfile</param>
        public bool SetTracing(SourceLevels LogLevel, string sLogFile, TraceOptions traceOptions = TraceOptions.None, long nFileSizeInBytes = 0)
        {

            // Returns true once a source exists, with or without a file listener. Any exception
            // resets m_trace to null and returns false, so Tracer will retry the setup.
            try
            {
                // Each call replaces the previous TraceSource and closes its listeners; they are
                // not carried over.
                if (m_trace != null) m_trace.Close();
                // The source is named after the product title, and its switch starts at LogLevel;
                // only the command-line branch below can override that level.
                m_trace = new TraceSource(this.ProductTitle, LogLevel);

                // When no file name is given, the destination and the level come from the command
                // line, or the destination comes from the registry.
                if (sLogFile.IsNullOrWhiteSpace())
                {
                    //
                    // physical trace destination from command or registry
                    //
                    ParametersParser myParameters = new ParametersParser(null, false, '=');

                    // "/tf" with a valid path value uses that path. "/tf" with no value or an
                    // invalid path falls back to a Tracing folder, created under the machine data
                    // folder, holding title.log. Without "/tf", the TraceFile value is read from
                    // the Trace section, LocalMachine before CurrentUser; if neither has it, the
                    // result is null and no file listener is added.
                    if (myParameters.HasKey("/tf"))
                    {
                        if (myParameters.HasKeyAndValue("/tf"))
                        {
                            if (!myParameters.GetFirstParameterOrDefault("/tf").Value.IsValidPath())
                            {
                                // use CommonAppData default
                                sLogFile = Path.Combine(GetCommonProgramDataFolder("Tracing", true), this.ProductTitle + ".log");
                            }
                            else
                            {
                                sLogFile = myParameters.GetFirstParameterOrDefault("/tf").Value;
                            }
                        }
                        else
                        {
                            // use CommonAppData default
                            sLogFile = Path.Combine(GetCommonProgramDataFolder("Tracing", true), this.ProductTitle + ".log");
                        }
                    }
                    else
                    {
                        // try registry
                        sLogFile = GetRegistryString(Constants.REGISTRY_SECTION_TRACE, "TraceFile", null, new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser });
                    }


                    // Consulted only when the caller passed no file name, so callers with an
                    // explicit file keep their LogLevel. Numbers are cast directly: "/tl=7" gives
                    // Warning. Names are compared in upper case, and an unknown word such as
                    // "DEBUG" becomes Verbose.
                    if (myParameters.HasKeyAndValue("/tl"))
                    {
                        string s_logLevel = myParameters.GetFirstParameterOrDefault("/tl").Value;
                        int nLogLevel = -1;
                        if (Int32.TryParse(s_logLevel, out nLogLevel))
                        {
                            m_trace.Switch.Level = (SourceLevels)nLogLevel;
                        }
                        else
                        {
                            if (s_logLevel.ToUpper() == "ALL")
                                m_trace.Switch.Level = SourceLevels.All;
                            else if (s_logLevel.ToUpper() == "CRITICAL")
                                m_trace.Switch.Level = SourceLevels.Critical;
                            else if (s_logLevel.ToUpper() == "ERROR")
                                m_trace.Switch.Level = SourceLevels.Error;
                            else if (s_logLevel.ToUpper() == "WARNING")
                                m_trace.Switch.Level = SourceLevels.Warning;
                            else if (s_logLevel.ToUpper() == "INFORMATION")
                                m_trace.Switch.Level = SourceLevels.Information;
                            else
                                m_trace.Switch.Level = SourceLevels.Verbose;
                        }
                    }
                }


                // Reached with either the caller's file name or the resolved one; %VAR%
                // placeholders, such as %TEMP%\app.log, are expanded first.
                if (!sLogFile.IsNullOrWhiteSpace())
                {
                    if (sLogFile.Contains("%"))
                        sLogFile = Environment.ExpandEnvironmentVariables(sLogFile);

                    // For a bare file name, GetDirectoryName returns an empty string and
                    // CreateDirectory throws; the catch then makes SetTracing return false.
                    if (!Directory.Exists(Path.GetDirectoryName(sLogFile)))
                        Directory.CreateDirectory(Path.GetDirectoryName(sLogFile));

                    // Zero means the size comes from the TraceFileMaximumSize DWord (LocalMachine,
                    // then CurrentUser), defaulting to 1024*1024 = 1,048,576 bytes. Tracer passes
                    // 1,000,000, so it skips the lookup.
                    if (nFileSizeInBytes == 0)
                        nFileSizeInBytes = GetRegistryInt(Constants.REGISTRY_SECTION_TRACE, "TraceFileMaximumSize", 1024 * 1024, new RegistryKey[] { Registry.LocalMachine, Registry.CurrentUser });


                    // The stream is opened in append mode, so existing log content is kept across
                    // runs; the caller's traceOptions decide the extra fields written per event.
                    TextWriterTraceListenerWithTime MyTracer = new TextWriterTraceListenerWithTime(new FileStreamWithBackup(sLogFile, nFileSizeInBytes, 10, FileMode.Append) { CanSplitData = false });
                    MyTracer.TraceOutputOptions = traceOptions;
                    Trace.AutoFlush = true;
                    m_trace.Listeners.Add(MyTracer);
                }

                // Trace.AutoFlush is process-wide and also makes TraceSource flush its listeners
                // after each event; it is set even when no file listener was added.
                Trace.AutoFlush = true;
                string sLogLevel = "";
                // Names the level for the banner; a level outside these eight, such as 4 from
                // "/tl=4", leaves the name empty and the banner shows "()".
                switch (m_trace.Switch.Level)
                {
                    case SourceLevels.Off:
                        sLogLevel = "Off";
                        break;
                    case SourceLevels.Critical:
                        sLogLevel = "Critical";
                        break;
                    case SourceLevels.Error:
                        sLogLevel = "Error";
                        break;
                    case SourceLevels.Warning:
                        sLogLevel = "Warning";
                        break;
                    case SourceLevels.Information:
                        sLogLevel = "Information";
                        break;
                    case SourceLevels.Verbose:
                        sLogLevel = "Verbose";
                        break;
                    case SourceLevels.All:
                        sLogLevel = "All";
                        break;
                    case SourceLevels.ActivityTracing:
                        sLogLevel = "ActivityTracing";
                        break;
                }

                // The banner passes through the switch like any event, so at Error level the
                // Information banner is filtered out and never written.
                m_trace.TraceEvent(TraceEventType.Information, 0, String.Format("================ {0} ({1}) ================", this.ProductTitle, sLogLevel));

            }
            catch (Exception)
            {
                // A failure at any step, including creating the directory or the stream, discards
                // the new source.
                m_trace = null;
                return false;
            }

            return true;

        }

        public TraceSource Tracer
        {
            get
            {
                // Lazy setup on first access. It first tries the machine data folder at Error
                // level with date and timestamp and a 1,000,000 byte limit, and falls back to the
                // per-user folder if that fails. The explicit file names bypass the command line
                // and the registry. If both attempts fail, null is returned and the next access
                // tries again.
                if (m_trace == null)
                {
                    if (!SetTracing(SourceLevels.Error, Path.Combine(CommonApplicationDataPath, this.ProductTitle) + ".log", TraceOptions.DateTime | TraceOptions.Timestamp, 1000 * 1000))
                    {
                        SetTracing(SourceLevels.Error, Path.Combine(this.ApplicationDataPath, this.ProductTitle) + ".log", TraceOptions.DateTime | TraceOptions.Timestamp, 1000 * 1000);
                    }
                }

                return m_trace;
            }
        }





		#endregion




		#region Folder Functions

		/// <summary>
		/// Per-user roaming variant of get_ProductDataFolder.
		/// </summary>
		public string GetUserProgramDataFolder (string subfolder = null, bool create = false)
		{
            return get_ProductDataFolder(Environment.SpecialFolder.ApplicationData, subfolder, create);
		}

		/// <summary>
		/// Machine-wide variant; SetTracing uses it with "Tracing" and create set to true.
		/// </summary>
		public string GetCommonProgramDataFolder (string subfolder = null, bool create = false)
		{
            return get_ProductDataFolder(Environment.SpecialFolder.CommonApplicationData, subfolder, create);
		}


		public string GetCommonVideoFolder (string subfolder = null, bool create = false)
		{
            // The default is a Videos folder under the user's documents. CreateSubKey creates the
            // Shell Folders key if it is missing; the CommonVideo value is returned as a string,
            // or the default when the value is absent. A value of another kind yields null through
            // the as cast.
            string sVideoDefault = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Videos");

            using (RegistryKey mykeyShellFolders = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\Shell Folders"))
                return mykeyShellFolders.GetValue("CommonVideo", sVideoDefault) as String;
		}

        /// <summary>
        /// Applies the constructor's naming rules again, reading the feature attribute on each
        /// call, but returns an absolute path under the given special folder. Example:
        /// ApplicationData, "Example", "My.Tool" and subfolder "Tracing" give
        /// ...\Example\My.Tool\Tracing.
        /// </summary>
        private string get_ProductDataFolder(Environment.SpecialFolder appdataEnum, string subfolder = null, bool create = false)
        {
            string sCompanyPath = Path.Combine(Environment.GetFolderPath(appdataEnum), m_sProductCompany);
            string sActualPath = sCompanyPath;
            AssemblyUseFeaturesAttribute myAttributeAssemblyUseFeatures = (AssemblyUseFeaturesAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyUseFeaturesAttribute));
            if (myAttributeAssemblyUseFeatures != null)
            {
                if (myAttributeAssemblyUseFeatures.UseFeatures != null && myAttributeAssemblyUseFeatures.UseFeatures.Length > 0)
                {
                    String sProductTitleCamelCase = null;
                    String Subdir = null;
                    foreach (USE_FEATURES uf in myAttributeAssemblyUseFeatures.UseFeatures)
                    {
                        switch (uf)
                        {
                            case USE_FEATURES.USE_PRODUCTID_FOR_SETTINGS:
                                sProductTitleCamelCase = m_sProductTitle.Replace(".", "");
                                Subdir = String.Format("{0} {1}", sProductTitleCamelCase, this.ProductID);
                                sActualPath = Path.Combine(sCompanyPath, Subdir);
                                break;
                            case USE_FEATURES.USE_PRODUCTCODE_FOR_SETTINGS:
                                sProductTitleCamelCase = m_sProductTitle.Replace(".", "");
                                // No blank check is needed here: under this feature, construction
                                // has already thrown when the upgrade code is blank.
                                sActualPath = Path.Combine(sCompanyPath, String.Format("{0} {1}", sProductTitleCamelCase, this.SetupUpgradeCode) );
                                break;
                            default:
                                sActualPath = Path.Combine(sCompanyPath, m_sProductTitle);
                                break;
                        }
                    }
                }
                else
                {
                    sActualPath = Path.Combine(sActualPath, m_sProductTitle);
                }

            }
            else
            {
                // features not set in assembly
                sActualPath = Path.Combine(sActualPath, m_sProductTitle);
            }

            // A blank subfolder returns the product folder itself. The directory is created only
            // when create is true; otherwise the returned path may not exist.
            if (!string.IsNullOrWhiteSpace(subfolder))
            {
                sActualPath = Path.Combine(sActualPath, subfolder);
            }

            if (create && !Directory.Exists(sActualPath))
            {
                Directory.CreateDirectory(sActualPath);
            }

            return (sActualPath);

        }






        #endregion











        #region Registry-Funktionen




        /// <summary>
        /// Searches registryRoots in order, defaulting to CurrentUser alone. A root wins only when
        /// its key holds the value name, the value is non-null and its kind equals type; that is
        /// the only case that stops the loop. So with {LocalMachine, CurrentUser} a matching
        /// machine value overrides the user's value.
        /// </summary>
        private Object get_RegistryValue(string subSection, String value, RegistryValueKind type, object defaultValue = null, RegistryKey[] registryRoots = null)
        {
            Object myValue = null;

            if (registryRoots == null || registryRoots.Length == 0)
            {
                registryRoots = new RegistryKey[] { Registry.CurrentUser };
            }

            // Path.Combine uses the backslash that registry paths need; an empty section returns
            // the product path itself, so "" reads the product root key.
            string subSectionFull = Path.Combine(m_sRegistryPath, subSection);

            foreach (RegistryKey rootKey in registryRoots)
            {

                try
                {
                    using (RegistryKey myKey = rootKey.OpenSubKey(subSectionFull))
                    {
                        // The name must exist before GetValue is called, so a missing name is not
                        // mistaken for a stored value equal to defaultValue.
                        if (myKey != null && (Array.IndexOf<string>(myKey.GetValueNames(), value) >= 0))
                        {
                            myValue = myKey.GetValue(value, defaultValue);
                            if (myValue != null)
                            {
                                // On a kind mismatch a warning is written and the search goes on;
                                // the value already read stays the result unless a later root
                                // supplies the same name.
                                if (myKey.GetValueKind(value) != type)
                                {
                                    // s have to return a value type which was set incorrectly using setRegistryValue
                                    Trace.WriteLine("Warning: miss match value type.", "Registry value: " + Path.Combine(subSectionFull, value));
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Errors in one root, such as a denied key, are only traced, and the next root
                    // is still tried.
                    Trace.WriteLine(ex.Message, "Registry value: " + Path.Combine(subSectionFull, value));
                }
            }

            // The default is returned when no root held the name at all.
            if (myValue == null)
            {
                myValue = defaultValue;
            }

            return (myValue);

        }




        /// <summary>
        /// Writes only under the current user's product key: a null section writes to the root
        /// itself, while any other section is created under it if missing. Failures are traced and
        /// not rethrown, so the caller gets no signal that the write failed.
        /// </summary>
        private void set_RegistryValue(string subSectionFull, string value, RegistryValueKind type, object oValue)
        {
            try
            {
                RegistryKey myKey = subSectionFull == null ? m_myRegistryRootCurrentUser : m_myRegistryRootCurrentUser.CreateSubKey(subSectionFull);
                myKey.SetValue(value, oValue, type);
                // The product root stays open for later writes; only a sub key is closed.
                if (myKey != m_myRegistryRootCurrentUser) myKey.Close();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(String.Format("ERROR: {0}\nRegistry Setting: Key={1}, Value={2} was not fully (re)written current user.", ex.Message, value, oValue), Constants.SECTION_NAME_REGISTRY);
            }
        }


        public string[] GetRegistryMultiString(string section, string key, string defaultValue = null)
        {
            // A single default string is wrapped into a one-element array so that the result is
            // always string[] or null.
            return get_RegistryValue(section, key, RegistryValueKind.MultiString, defaultValue == null ? null : new[] { defaultValue }) as string[];
        }

        public bool ExistsInRegistryMultiString(string section, string key, string value)
        {
            // Only the current user's hive is searched, because no roots are passed.
            string[] regValues = GetRegistryMultiString(section, key, null);

            if (regValues == null)
            {
                return false;
            }
            // BinarySearch needs a sorted array; Sort and BinarySearch both use the default string
            // comparer, so they agree on ordering.
            Array.Sort(regValues);
            if (Array.BinarySearch(regValues, value) >= 0)
            {
                return true;
            }

            return false;
        }



        public void AddRegistryMultiString(string section, string key, string value)
        {
            string[] regValues = GetRegistryMultiString(section, key, null);

            if (regValues != null)
            {
                // The array is sorted for the lookup, and the new value is then appended at the
                // end: stored {"b","a"} plus "0" is written back as {"a","b","0"}. A value already
                // present leaves the registry untouched.
                Array.Sort(regValues);
                if (Array.BinarySearch(regValues, value) >= 0)
                {
                    // value is already existing
                    return;
                }

                Array.Resize(ref regValues, regValues.Length + 1);
                regValues[regValues.Length - 1] = value;
            }
            else
            {
                regValues = new string[1];
                regValues[0] = value;
            }
            set_RegistryValue(section, key, RegistryValueKind.MultiString, regValues);

        }

        public string GetRegistryString(string section, string key, string defaultValue = null, params RegistryKey[] registryRoots)
        {
            // Example: GetRegistryString("Trace", "TraceFile", null, Registry.LocalMachine,
            // Registry.CurrentUser) prefers the machine value.
            return get_RegistryValue(section, key, RegistryValueKind.String, defaultValue, registryRoots) as string;
        }




        public void SetRegistryString(string section, string key, string value)
        {
            set_RegistryValue(section, key, RegistryValueKind.String, value);
        }




        public int GetRegistryInt(string section, string key, Int32 defaultValue = 0, RegistryKey[] registryRoots = null)
        {
            // A DWord comes back as an int; when nothing is found, the int default is converted
            // unchanged.
            return Convert.ToInt32(get_RegistryValue(section, key, RegistryValueKind.DWord, defaultValue, registryRoots));
        }

        public int GetRegistryIntInRange(string section, string key, int min, int max, Int32 defaultValue = 0, RegistryKey[] registryRoots = null)
        {
            int value = Convert.ToInt32(get_RegistryValue(section, key, RegistryValueKind.DWord, defaultValue, registryRoots));
            // The bounds are inclusive: with min 1, max 10 and default 5, a stored 15 returns 5
            // and a stored 10 returns 10.
            if (value >= min && value <= max)
                return value;

            return defaultValue;
        }


        public void SetRegistryInt(string section, string key, int value)
        {
            set_RegistryValue(section, key, RegistryValueKind.DWord, value);
        }





        /// <summary>
        /// Removes every character that is invalid in a file name, e.g. "a:b?.txt" becomes
        /// "ab.txt"; the extension dot is kept.
        /// </summary>
        public string RemoveInvalidFileNameChars(string fileName)
        {
            foreach (var item in Path.GetInvalidFileNameChars())
            {
                fileName = fileName.Replace(item.ToString(), "");
            }

            return fileName;
        }



        /// <summary>
        /// Resolves a help file for a culture. It tries the exact name first, then scans files with
        /// the filter's extension. When a CultureInfo is given and best match is off, the final
        /// result must contain that culture's name, or an empty string is returned.
        /// </summary>
        private string HelpFileUIntern(CultureInfo cinfo, string sPath, string sFilter, bool bReturnBestMatch = false)
        {
            sPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, sPath);
            DirectoryInfo dir = new DirectoryInfo(sPath);
            // The DirectoryInfo constructor never returns null; a missing help directory falls
            // back to the application base directory.
            if (dir == null || !dir.Exists)
            {
                sPath = AppDomain.CurrentDomain.BaseDirectory;
                dir = new DirectoryInfo(sPath);
            }

            string sCulture = null;
            bool bCheckStringResult = false;
            if (cinfo == null)
            {
                // get current Culture
                sCulture = CultureInfo.CurrentUICulture.Name;
            }
            else
            {
                if (!bReturnBestMatch)
                    bCheckStringResult = true;

                sCulture = cinfo.Name;
            }

            // Builds the exact name from the entry assembly name, the culture and the filter's
            // extension, e.g. "MyApp.en-US.chm". For the invariant culture, whose Name is empty,
            // it becomes "MyApp..chm".
            string sFilenameCulture = Assembly.GetEntryAssembly().GetName().Name + "." + sCulture + Path.GetExtension(sFilter);

            string sFilenakeComplete = Path.Combine(sPath, sFilenameCulture);

            if (!File.Exists(sFilenakeComplete))
            {
                // work on Filter...
                sFilenakeComplete = null;

                FileInfo[] helpFiles = dir.GetFiles("*" + Path.GetExtension(sFilter));
                if (helpFiles.Length > 0)
                {
                    sFilenakeComplete = helpFiles[0].FullName;

                    // A single candidate is returned at once, before the strict culture check at
                    // the end.
                    if (helpFiles.Length == 1)
                    {
                        // exact one match
                        return sFilenakeComplete;
                    }
                    else
                    {
                        // loop through matches and find exact match (sFilter + sCulture)
                        foreach (FileInfo f in helpFiles)
                        {
                            // With several candidates, the first file is the fallback, a name
                            // containing "neutral" replaces it, and the first name containing the
                            // culture wins and ends the scan; a culture of "de" therefore matches
                            // "Help.de-DE.pdf".
                            if (f.Name.Contains("neutral"))
                                sFilenakeComplete = f.FullName;

                            if (f.Name.Contains(sCulture))
                            {
                                sFilenakeComplete = f.FullName;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // nothing found
                    return (String.Empty);
                }
            }

            // In strict mode, an exact-name hit always passes because that name already contains
            // the culture name.
            if (bCheckStringResult && !sFilenakeComplete.Contains(cinfo.Name))
            {
                // nothing found
                return (String.Empty);
            }
            else
            {
                return sFilenakeComplete;
            }
        }


        /// <summary>
        /// With no culture, a help file path from the registry (product root, CurrentUser before
        /// LocalMachine) takes precedence. Otherwise a .chm is searched first and a .pdf second,
        /// and the file found is opened as a new process.
        /// </summary>
        public void CallHelp(CultureInfo cultureinfo, string helpDirectory = "Help", bool bReturnBestMatch = false)
        {
            string sFilenakeComplete;

            if (cultureinfo == null)
            {
                // hidden registry option to call alternative CHM 
                string sPrimaryHelpFile = null;
                sPrimaryHelpFile = Instance.GetRegistryString("", Constants.VALUE_APP_SETTINGS_HELPFILE, null, new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine });
                if (!String.IsNullOrWhiteSpace(sPrimaryHelpFile))
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = sPrimaryHelpFile;
                    try
                    {
                        p.Start();
                    }
                    catch (Exception)
                    {
                        // ignore exception
                    }
                    // Returns even when that start fails, so the bundled help is not tried after a
                    // configured override.
                    return;
                }
            }

            // search *.chm
            sFilenakeComplete = HelpFileUIntern(cultureinfo, helpDirectory, "*.chm", bReturnBestMatch);

            // The PDF search repeats the same culture rules with only the extension changed.
            if (sFilenakeComplete.IsNullOrWhiteSpace())
            {
                // no *.chm, Search *.pdf instead
                sFilenakeComplete = HelpFileUIntern(cultureinfo, helpDirectory, "*.pdf", bReturnBestMatch);
            }


            try
            {
                if (!sFilenakeComplete.IsNullOrWhiteSpace() && File.Exists(sFilenakeComplete))
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process() { StartInfo = { FileName = sFilenakeComplete } };
                    p.Start();
                }
            }
            catch (Exception ex)
            {
                // Start errors are shown in a box owned by the main window, with this library's
                // assembly name as the caption.
                MessageBox.Show(Application.Current.MainWindow, ex.Message, Assembly.GetExecutingAssembly().GetName().Name, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        #endregion Registry-Funktionen



        #region Static Functions




        /// <summary>
        /// Copies recursively and creates target directories as needed. A file is copied,
        /// overwriting, only when the source was written later than the target, so unchanged target
        /// files are left alone. IO errors are traced and passed to the caller.
        /// </summary>
        static void helperDirectoryCopy(DirectoryInfo source, DirectoryInfo target)
        {
            try
            {
                if (!Directory.Exists(target.FullName))
                {
                    Directory.CreateDirectory(target.FullName);
                }

                foreach (FileInfo fi in source.GetFiles())
                {
                    FileInfo fiTargetInfo = new FileInfo(Path.Combine(target.ToString(), fi.Name));
                    // A FileInfo for a file that does not exist reports the earliest possible file
                    // time, so a missing target file is always copied.
                    if ((fiTargetInfo == null) ||
                        (fi.LastWriteTimeUtc > fiTargetInfo.LastWriteTimeUtc))
                    {
                        fi.CopyTo(fiTargetInfo.FullName, true);
                    }
                }

                foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
                {
                    // CreateSubdirectory also returns an existing subdirectory, so repeated runs
                    // merge into it.
                    DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                    helperDirectoryCopy(diSourceSubDir, nextTargetSubDir);
                }
            }
            catch (System.IO.IOException ex)
            {
                Trace.WriteLine(String.Format("ERROR: {0}", ex.Message), "Ralbevel.ApplicationUtils.AppHelper");
                throw ex;
            }
        }


        /// <summary>
        /// Seeds the user's copy of a profile folder from the machine-wide copy. It returns 0 on
        /// success, -1 on an IO error and -2 on any other error. A missing source folder raises
        /// DirectoryNotFoundException, an IOException, and so yields -1.
        /// </summary>
        public static Int32 UpdateUserProfilesFolder(string sProfileDir)
        {
            // source directory (from all users data)
            DirectoryInfo source = new DirectoryInfo(Path.Combine(Instance.CommonApplicationDataPath, sProfileDir));
            // target directory (in current users data)
            DirectoryInfo target = new DirectoryInfo(Path.Combine(Instance.ApplicationDataPath, sProfileDir));

            try
            {
                helperDirectoryCopy(source, target);
                return (0);
            }
            catch (System.IO.IOException ex)
            {
                System.Diagnostics.Trace.WriteLine(String.Format("ERROR: {0}", ex.Message), "Ralbevel.ApplicationUtils.AppHelper");
                return (-1);

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(String.Format("ERROR: {0}", ex.Message), "Ralbevel.ApplicationUtils.AppHelper");
                return (-2);
            }
        }





        public static Version GetGACVersion(String assemblyname)
        {
            Version asmVersion = new Version(0, 0, 0, 0);
            AppDomain domain = null;

            try
            {
                AppDomainSetup domainSetup = new AppDomainSetup();
                domainSetup.ApplicationBase = Environment.CurrentDirectory;
                domainSetup.DisallowBindingRedirects = false;
                domainSetup.DisallowCodeDownload = true;
                domainSetup.SandboxInterop = true;
                domainSetup.ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                // The temporary domain uses the current directory and the current configuration
                // file, and the finally block unloads it even after an error.
                domain = AppDomain.CreateDomain("tmp", null, domainSetup);

                System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(domain.Load(assemblyname).Location);
                Trace.WriteLine(info.FileVersion.ToString() + " - "  + info.FileDescription + " ... ");

                asmVersion = new Version(info.FileVersion);

            }
            catch (Exception ex)
            {
                // Errors are reported through Tracer, which sets up tracing first if that has not
                // happened yet.
                Instance.Tracer.TraceEvent(TraceEventType.Error, 0x22b4, ex.Message);
            }
            finally
            {
                if (domain != null)
                {
                    AppDomain.Unload(domain);
                }
            }

            return (asmVersion);
        }



        #endregion

        /// <summary>
        /// Assigned only by the static constructor, so the first access to any member triggers
        /// construction.
        /// </summary>
        public static readonly AppHelper Instance;


        #region Classes
        /// <summary>
        /// Names a company\application folder pair under the machine-wide application data folder
        /// and creates both folders with access rules when the object is constructed.
        /// </summary>
        public class CommonApplicationData
        {
            private string m_applicationFolder;
            private string m_companyFolder;
            /// <summary>
            /// Read once by the static constructor and shared by every instance.
            /// </summary>
            private readonly static string s_sCommonAppData;

            /// <summary>
            /// Same as the three-argument form with allUsers false, so the application folder gets
            /// no extra rule.
            /// </summary>
            public CommonApplicationData(string companyFolder, string applicationFolder)
                : this(companyFolder, applicationFolder, false)
            {
            }



            public CommonApplicationData(string companyFolder, string applicationFolder, bool allUsers)
            {
                m_applicationFolder = applicationFolder;
                m_companyFolder = companyFolder;

                // Folders are created and rules added only when a folder does not exist yet;
                // existing folders keep their permissions.
                set_AccessRules(allUsers);

            }


            public string ApplicationFolderPath
            {
                get
                {
                    return Path.Combine(this.CompanyFolderPath, m_applicationFolder);
                }
            }



            public string CompanyFolderPath
            {
                get
                {
                    // E.g. companyFolder "Example" gives ...\ProgramData-style root\Example, with
                    // the application folder beneath it.
                    return Path.Combine(s_sCommonAppData, m_companyFolder);
                }
            }



            private void set_AccessRules(bool allUsers)
            {
                // The Users group is identified by its well-known SID, which does not depend on
                // the display language.
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

                if (!Directory.Exists(this.CompanyFolderPath))
                {
                    DirectoryInfo dir = Directory.CreateDirectory(this.CompanyFolderPath);
                    DirectorySecurity ds = dir.GetAccessControl();
                    // Without inheritance flags, Modify applies to the company folder itself only,
                    // not to its contents.
                    FileSystemAccessRule rule = new FileSystemAccessRule(sid, FileSystemRights.Modify, AccessControlType.Allow); 
                    bool success;
                    ds.ModifyAccessRule(AccessControlModification.Add, rule, out success);
                    dir.SetAccessControl(ds);
                }

                if(!Directory.Exists(this.ApplicationFolderPath))
				{
                	DirectoryInfo dir = Directory.CreateDirectory(this.ApplicationFolderPath);
                    if(allUsers)
					{
						DirectorySecurity ds = dir.GetAccessControl();
                        // With InheritOnly and both inherit flags, Users get Modify on the files
                        // and subfolders inside the application folder but not on the folder
                        // itself.
                        FileSystemAccessRule rule = new FileSystemAccessRule(sid, FileSystemRights.Modify, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.InheritOnly, AccessControlType.Allow); 
                        bool success;
                        ds.ModifyAccessRule(AccessControlModification.Add, rule, out success);
                        dir.SetAccessControl(ds);
					}
				}
            }



            /// <summary>
            /// Returns the full application folder path, so the object can stand in where a path
            /// string is expected.
            /// </summary>
            public override string ToString()
            {
                return this.ApplicationFolderPath;
            }

            static CommonApplicationData()
            {
                s_sCommonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
        } 
        #endregion



    }
    #endregion
}
