/*
 * Wraps a COM licensing and registration component in a process-wide singleton. The private
 * constructor loads the component through a LibraryHandle, keeps its interop interface in regSys,
 * and forwards the handle's driver-search callbacks to public .NET events. Most public methods
 * make one regSys call and turn any exception into a RegSys4Exception. Many of them unpack a
 * double whose lowest and millions-place digits must equal today's day and month before the digits
 * between are trusted. Driver and update queries instead trace failures and return a fallback
 * Update-Info XML string. EvaluateCondition combines several of the queries by substituting their
 * results into expression text that DataTable.Compute evaluates.
 */
using Ralbevel.ApplicationUtils;
using Ralbevel.ClassFactory2;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Management;
using Ralbevel.Registration.RegSys4.Properties;
using Ralbevel.Registration.RegSys4;
using EMRegSysLib;
using RegSysInterop = Interop.DaltaTra;
using System.Windows.Shapes;
using System.Windows;
using Ralbevel.Localization;

using helpers = Ralbevel.Registration.RegSys4;

namespace Ralbevel.Registration.RegSys4
{
    public sealed partial class RegSys4 : ComObject, IDisposable
    {

        #region Internal members

        /// <summary>
        /// Lists three notifier kinds. GetServiceNotifier, GetUpgradeNotifier and GetPluginNotifier
        /// each pass the matching RegSysInterop.ERequestType rather than a value of this enum.
        /// </summary>
        public enum NotifierType
        {
            SERVICE,
            UPGRADE,
            PLUGIN
        }

        /// <summary>
        /// Underlying values run from 0 to 20 in declaration order, so FREE_DEMO is 1 and
        /// PREACTIVATED_EXPIRED is 20, and each expired state sits one above its live state.
        /// GetApplicationState casts the decoded two-digit number straight to this type, so
        /// inserting or reordering members changes how every returned number is read.
        /// EvaluateCondition relies on the member names through ToString. FREE_DEMO_NOT_STARTED
        /// shares value 0 with UNREGISTERED, and ToString gives no guarantee which of two names it
        /// returns for such a value.
        /// </summary>
        public enum ApplicationState
        {
            UNREGISTERED = 0,
            FREE_DEMO,
            FREE_DEMO_EXPIRED,
            REGISTERED_DEMO,
            REGISTERED_DEMO_EXPIRED,
            FREE_TRIAL,
            FREE_TRIAL_EXPIRED,
            REGISTERED_TRIAL,
            REGISTERED_TRIAL_EXPIRED,
            FULL,
            FULL_EXPIRED,
            BETA,
            BETA_EXPIRED,
            PURE_FEATURE,
            PURE_FEATURE_EXPIRED,
            SUBSCRIPTION,
            SUBSCRIPTION_EXPIRED,
            PRESS,
            PRESS_EXPIRED,
            PREACTIVATED,
            PREACTIVATED_EXPIRED,
            // Name used by the dialogs for the state before any licence or demo: UNREGISTERED here.
            FREE_DEMO_NOT_STARTED = UNREGISTERED
        }

        /// <summary>
        /// Holds the lazily created singleton. The explicit static constructor keeps the compiler
        /// from marking the class beforefieldinit, so instance is built on the first read of
        /// Instance rather than at an earlier point the runtime chooses. The runtime runs the
        /// initializer once, even with concurrent callers. If the RegSys4 constructor throws, that
        /// read and every later one fail with TypeInitializationException.
        /// </summary>
        private class SingletonHolder
        {
            static SingletonHolder() { }
            internal static readonly RegSys4 instance = new RegSys4();
        }
		
		/// <summary>
		/// Interop interface of the loaded COM object. The constructor assigns it from
		/// libraryHandle.COINstance, and every wrapper method below calls through it. Nothing in
		/// this class reassigns it afterwards.
		/// </summary>
		private RegSysInterop.BralaNia regSys;
        

        
        
        /// <summary>
        /// Argument for OnDriverSearchStartEvent, carrying the number of devices the search reports
        /// at its start. RaiseOnDriverSearchStartEvent widens the Int32 callback value to Int64.
        /// </summary>
        public class DriverSearchStartEventArgs : EventArgs
        {
            #region Member Variables

            private Int64 mlDeviceCount;
            
            #endregion


            #region Constructors

            public DriverSearchStartEventArgs(Int64 lDeviceCount)
            {
                this.mlDeviceCount = lDeviceCount;
            }
            #endregion

            #region Properties

            public Int64 DeviceCount
            {
                get
                {
                    return mlDeviceCount;
                }
            }

            #endregion
        }

        /// <summary>
        /// Handler shapes for the public driver-search events. The Raise methods at the end of the
        /// class always pass this singleton as sender.
        /// </summary>
        public delegate void DriverSearchStartEventHandler(object sender, DriverSearchStartEventArgs e);

        public delegate void DriverSearchStopEventHandler(object sender, DriverSearchStopEventArgs e);

        public delegate void DriverSearchProgressEventHandler(object sender, DriverSearchProgressEventArgs e);

        public delegate void DriverSearchDeviceInfoEventHandler(object sender, DriverSearchDeviceInfoEventArgs e);

        public delegate void DriverSearchErrorEventHandler(object sender, DriverSearchErrorEventArgs e);

        /// <summary>
        /// Unlike the other handlers, this one receives the cancel flag by ref instead of through
        /// an EventArgs object.
        /// </summary>
        public delegate void DriverSearchCancelEventHandler(object sender, ref bool bCancel);


        /// <summary>
        /// Mutable box around a value of T. The implicit conversion lets a wrapper stand where a T
        /// is expected and yields default(T) for a null wrapper, for example false for a null
        /// ValueWrapper&lt;bool&gt;.
        /// </summary>
        public class ValueWrapper<T>
        {
            public ValueWrapper() { }
            public ValueWrapper(T value) { Value = value; }
            public T Value { get; set; }

            public static implicit operator T(ValueWrapper<T> wrapper)
            {
                if (wrapper == null)
                    return default(T);
                else
                    return wrapper.Value;
            }
        }

        /// <summary>
        /// Argument for OnDriverSearchProgressEvent, holding the current and end positions of the
        /// scan plus a cancel flag. RaiseOnDriverSearchProgressEvent copies that flag back to the
        /// COM callback after the handlers run.
        /// </summary>
        public class DriverSearchProgressEventArgs : EventArgs
        {
            #region Member Variables

            private Int64 mlCurrentPosition;
            private Int64 mlEndPosition;
            private ValueWrapper<bool> mbCancel = new ValueWrapper<bool>();
            private bool mbCancelEx;
            
            #endregion


            #region Constructors

            /// <summary>
            /// The ref parameter is read only once, here. mbCancelEx holds a copy, so a cancel
            /// request reaches the component only through the Cancel property, which
            /// RaiseOnDriverSearchProgressEvent reads after the handlers return.
            /// </summary>
            public DriverSearchProgressEventArgs(Int64 lCurrentPosition, Int64 lEndPosition, ref bool bCancel)
            {
                this.mlCurrentPosition = lCurrentPosition;
                this.mlEndPosition = lEndPosition;
                this.mbCancelEx = bCancel;
            }
            #endregion

            #region Properties

            public Int64 CurrentPosition
            {
                get
                {
                    return mlCurrentPosition;
                }
            }
            public Int64 EndPosition
            {
                get
                {
                    return mlEndPosition;
                }
            }
            public bool Cancel
            {
                get
                {
                    return mbCancelEx;
                }
                set
                {
                    mbCancelEx = true;
                }
            }

            #endregion
        }


        /// <summary>
        /// Argument for OnDriverSearchStopEvent, carrying the result code the component reports
        /// when the search ends, widened to Int64.
        /// </summary>
        public class DriverSearchStopEventArgs : EventArgs
        {
            #region Member Variables

            private Int64 mlResultCode;
            #endregion


            #region Constructors

            public DriverSearchStopEventArgs(Int64 resultcode)
            {
                this.mlResultCode = resultcode;
            }
            #endregion

            #region Properties

            public Int64 ResultCode
            {
                get
                {
                    return mlResultCode;
                }
            }
            #endregion
        }

        /// <summary>
        /// Argument for OnDriverSearchDeviceInfoEvent, raised for each device report. It holds the
        /// device index, the total device count and the component's description text, passed
        /// through unchanged apart from widening the two numbers.
        /// </summary>
        public class DriverSearchDeviceInfoEventArgs : EventArgs
        {
            #region Member Variables

            private Int64 mlDeviceIndex;
            private Int64 mlDeviceCount;
            private string mbstrcDeviceInfo;
            #endregion


            #region Constructors

            public DriverSearchDeviceInfoEventArgs(Int64 lDeviceIndex, Int64 lDeviceCount, string bstrcDeviceInfo)
            {
                this.mlDeviceIndex = lDeviceIndex;
                this.mlDeviceCount = lDeviceCount;
                this.mbstrcDeviceInfo = bstrcDeviceInfo;
            }
            #endregion

            #region Properties

            public Int64 Index
            {
                get
                {
                    return mlDeviceIndex;
                }
            }
            public Int64 DeviceCount
            {
                get
                {
                    return mlDeviceCount;
                }
            }
            public string DeviceInfo
            {
                get
                {
                    return mbstrcDeviceInfo;
                }
            }
            #endregion
        }


        /// <summary>
        /// Argument for OnDriverSearchErrorEvent. ErrorText has a setter, but
        /// RaiseOnDriverSearchErrorEvent does not read the object after the handlers return, so a
        /// changed text stays on the .NET side.
        /// </summary>
        public class DriverSearchErrorEventArgs : EventArgs
        {
            #region Member Variables

            private Int64 mlErrorCode;
            private string mstrErrorText;
            
            #endregion


            #region Constructors

            public DriverSearchErrorEventArgs(Int64 errorcode, string errortext)
            {
                this.mlErrorCode = errorcode;
                this.mstrErrorText = errortext;
            }
            #endregion

            #region Properties

            public Int64 ErrorCode
            {
                get
                {
                    return mlErrorCode;
                }
            }

            public string ErrorText
            {
                get { return mstrErrorText; }
                set { this.mstrErrorText = value; }
            }

            #endregion
        }

        #endregion
        #region Public members

        /// <summary>
        /// Entry point to the class. The first read triggers SingletonHolder's initializer, and
        /// with it the COM load done by the private constructor.
        /// </summary>
        public static RegSys4 Instance
        {
            get
            {
                return SingletonHolder.instance;
            }
        }

        /// <summary>
        /// The value is not cached: each read makes a fresh COM call through GetApplicationState
        /// and can throw RegSys4Exception. Read it once into a local when several comparisons are
        /// needed.
        /// </summary>
        public ApplicationState AppState
        {
            get
            {
                return GetApplicationState();
            }
        }


        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only suppresses finalization. libraryHandle and regSys stay assigned, so later calls
        /// through Instance still reach the same COM object.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private members
        /// <summary>
        /// Handle that loads the COM component. The constructor subscribes to its five
        /// driver-search events and takes regSys from it, and this field keeps the handle
        /// referenced for as long as the singleton is.
        /// </summary>
        private ClassFactory2.LibraryHandle libraryHandle;



        #region event definitions
        /// <summary>
        /// RegisterSerial raises this after the registration call and the follow-up state query
        /// succeed. Handlers run inside that method's try block.
        /// </summary>
        public event EventHandler OnAppStateChanged;

        /// <summary>
        /// These events are raised from the libraryHandle callbacks that GetLocalDriverInfoAsync's
        /// scan produces, not from the call that started the scan. Each one fires only when at
        /// least one handler is attached.
        /// </summary>
        public event DriverSearchStartEventHandler OnDriverSearchStartEvent;

        public event DriverSearchStopEventHandler OnDriverSearchStopEvent;

        /// <summary>
        /// Handlers can request cancellation through e.Cancel. The final value is passed back to
        /// the component through the callback's ref parameter.
        /// </summary>
        public event DriverSearchProgressEventHandler OnDriverSearchProgressEvent;

        public event DriverSearchDeviceInfoEventHandler OnDriverSearchDeviceInfoEvent;

        public event DriverSearchErrorEventHandler OnDriverSearchErrorEvent;




        #endregion



        #region drivers

        /// <summary>
        /// Reads the stored driver update data, rebuilds it as a reduced drivers document and
        /// submits that to the component. Every access does file I/O and a COM call. The file must
        /// exist at CommonApplicationDataPath joined with the Resources.DriversUpdateData name. A
        /// missing file, or XML the serializer rejects, throws out of this getter, because only
        /// GetDriversUpdateInfo catches errors.
        /// </summary>
        public string DriversUpdateInfoXML
        {
            get
            {
                // An XmlSerializer for XmlDocument reads the whole file into one document. Only
                // the root element's direct driver children are examined.
                XmlSerializer serializer = new XmlSerializer(typeof(XmlDocument));
                using (StreamReader reader = new StreamReader(System.IO.Path.Combine(AppHelper.Instance.CommonApplicationDataPath, Resources.DriversUpdateData)))
                {
                    XmlElement root = (serializer.Deserialize(reader) as XmlDocument).DocumentElement;
                    StringBuilder xml = new StringBuilder();
                    XmlNodeList driverNodes = root.SelectNodes("driver");

                    xml.Append(@"<drivers>");

                    // Each driver node must contain id, status, errorCode and message children:
                    // the indexer returns null for an absent one, and the following InnerText
                    // access throws NullReferenceException. For example, a node with id 7, status
                    // ok, errorCode 0 and no files or devices is emitted as a driver element
                    // holding just id 7, status ok and errorCode 0.
                    foreach (XmlNode driverNode in driverNodes)
                    {
                        xml.Append(@"<driver>");

                        // The id, status and error code are inserted as plain InnerText, whereas
                        // the file and device entries below keep their inner markup through
                        // InnerXml.
                        string id = driverNode["id"].InnerText;
                        xml.AppendFormat(@"<id>{0}</id>", id);

                        string status = driverNode["status"].InnerText;
                        xml.AppendFormat(@"<status>{0}</status>", status);

                        string errorCode = driverNode["errorCode"].InnerText;
                        xml.AppendFormat(@"<errorCode>{0}</errorCode>", errorCode);

                        // Zero or more file and device entries are copied in document order. The
                        // paths files/file and devices/device are resolved relative to the current
                        // driver node.
                        foreach (XmlNode file in driverNode.SelectNodes("files/file"))
                        {
                            xml.AppendFormat("<file>{0}</file>", file.InnerXml);
                        }
                        foreach (XmlNode device in driverNode.SelectNodes("devices/device"))
                        {
                            xml.AppendFormat("<device>{0}</device>", device.InnerXml);
                        }

                        string message = driverNode["message"].InnerText;
                        xml.Append(@"</driver>");
                    }

                    xml.Append(@"</drivers>");

                    // The assembled text goes to the component. On failure GetDriversUpdateInfo
                    // returns its fallback Update-Info element instead, so callers must accept
                    // either shape.
                    return GetDriversUpdateInfo(xml.ToString());
                }
            }
        }


        #endregion



        /// <summary>
        /// Hide constructor. Use Instance instead!
        /// </summary>

        #region Methods
        private RegSys4()
        {
            // Loads the component by the given name and class GUID. The five handle events are
            // bound to the private Raise methods, which rebuild the callback arguments as this
            // class's EventArgs types. ObjectId is set to this singleton before COINstance is read
            // and cast. If the returned object is not a BralaNia, the cast throws and construction
            // fails, which callers see as TypeInitializationException from Instance.
            libraryHandle = new ClassFactory2.LibraryHandle("EMRegSys44.EMRegSys", new Guid("51E56E65-D5E8-45F8-8E5F-DD2B424DAAF2"));
            libraryHandle.OnStartEvent += RaiseOnDriverSearchStartEvent;
            libraryHandle.OnErrorEvent += RaiseOnDriverSearchErrorEvent;
            libraryHandle.OnStopEvent += RaiseOnDriverSearchStopEvent;
            libraryHandle.OnProgressEvent += RaiseOnDriverSearchProgressEvent;
            libraryHandle.OnDeviceInfoEvent += RaiseOnDriverSearchDeviceInfoEvent;
            libraryHandle.ObjectId = this;
            if(regSys==null)
            regSys = (RegSysInterop.BralaNia)libraryHandle.COINstance;
        }

        


        /// <summary>
        /// Plain TRUE or FALSE (any case) and 1 or 0, after trimming, are answered without COM
        /// calls. Any other text has each supported call replaced by its current value and is
        /// handed to DataTable.Compute, and only a result whose text parses as a bool can give
        /// true. For example, IsFeatureAvailable("X") AND GetFeatureRunsAvailable("X") &gt; 0
        /// becomes True AND 3 &gt; 0 when the feature is present with three runs. A null condition
        /// throws NullReferenceException at the first Trim.
        /// </summary>
        public bool EvaluateCondition(string sCondition)
        {
            bool result = false;

            if (sCondition.Trim().ToUpper() == "TRUE" || sCondition.Trim() == "1")
            {
                result = true;
            }
            else if (sCondition.Trim().ToUpper() == "FALSE" || sCondition.Trim() == "0")
            {
                result = false;
            }
            else
            {
                // Each GetApplicationState() occurrence becomes the state's enum name, with one
                // COM call per occurrence, and the text is then passed through
                // ReplaceEnumNamesWithValues with the ApplicationState type. That second step runs
                // only when this call appears, so a state name written in a condition without
                // GetApplicationState() is not handled here.
                if (sCondition.Contains("GetApplicationState()"))
                {
                    sCondition = Regex.Replace(sCondition, @"GetApplicationState\(\)", (c) =>
                    {
                        return GetApplicationState().ToString();
                    });

                    sCondition = sCondition.ReplaceEnumNamesWithValues(typeof(ApplicationState));
                }

                // Inserts True or False, the bool's ToString text. All these substitutions run
                // before the try block below, so a RegSys4Exception from any of the queries
                // propagates out of EvaluateCondition instead of yielding false.
                if (sCondition.Contains("IsSubscriptionActive()"))
                {
                    sCondition = Regex.Replace(sCondition, @"IsSubscriptionActive\(\)", (c) =>
                    {
                        return IsSubscriptionActive().ToString();
                    });

                }

                // The lazy (.*?) captures only the text between the quotes of each call, so
                // GetFeatureRunsAvailable("A") > GetFeatureRunsAvailable("B") makes two separate
                // queries. The name must be in double quotes. A call written another way is left
                // as text, and Compute then throws, which the catch below turns into false.
                if (sCondition.Contains("GetFeatureRunsAvailable"))
                {
                    sCondition = Regex.Replace(sCondition, @"GetFeatureRunsAvailable\(""(.*?)\""\)", (c) =>
                    {
                        if (c.Groups.Count == 2)
                        {
                            string parameter = c.Groups[1].Value;
                            return GetFeatureRunsAvailable(parameter.ToString()).ToString();
                        }
                        else
                        {
                            return "0";
                        }
                    });
                }

                // Same quoted-argument pattern. Each match becomes True or False from
                // IsFeatureAvailable, which applies its own day and month check.
                if (sCondition.Contains("IsFeatureAvailable"))
                {
                    sCondition = Regex.Replace(sCondition, @"IsFeatureAvailable\(""(.*?)\""\)", (c) =>
                    {
                        if (c.Groups.Count == 2)
                        {
                            string parameter = c.Groups[1].Value;
                            return IsFeatureAvailable(parameter.ToString()).ToString();
                        }
                        else
                        {
                            return "false";
                        }
                    });
                }

                //IsNamedLicenseAvailable
                if (sCondition.Contains("IsNamedLicenseAvailable"))
                {
                    // Same pattern again, for named licences. IsNamedLicenseAvailable does its own
                    // day and month check before answering.
                    sCondition = Regex.Replace(sCondition, @"IsNamedLicenseAvailable\(""(.*?)\""\)", (c) =>
                    {
                        if (c.Groups.Count == 2)
                        {
                            string parameter = c.Groups[1].Value;
                            return IsNamedLicenseAvailable(parameter.ToString()).ToString();
                        }
                        else
                        {
                            return "false";
                        }
                    });
                }

                // The table serves only as an expression evaluator. It has no columns, so a
                // condition may use literals, operators and the functions the DataTable expression
                // syntax supports, but no column references.
                DataTable dt = new DataTable();

                if (dt != null)
                {
                    try
                    {
                        // A result that is not a boolean, such as the number from 3 + 4, makes
                        // TryParse fail and leaves result false. Syntax and evaluation errors are
                        // traced through AppHelper's tracer and also give false.
                        bool.TryParse(dt.Compute(sCondition, "").ToString(), out result);
                    }
                    catch (Exception ex)
                    {
                        AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Error, 0, ex.Message);
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the component's update XML unchanged. Every failure, COM or otherwise, is
        /// swallowed and replaced by the fallback below.
        /// </summary>
        public string GetUpdateInfoXML()
        {
            try
            {
                return this.regSys.GetUpdateInfoXML();
            }
            catch (COMException)
            {
            }
            catch (Exception)
            {
            }
            // The fallback is a synthetic Update-Info element stamped with DateTime.Now in the
            // current culture's default format, with empty target-version and url attributes.
            return string.Format("<Update-Info date=\"{0}\" msg=\"Unable to check for updates at the moment.\" target-version=\"\" url=\"\"/>", DateTime.Now);
        }

        /// <summary>
        /// Passes the current UI language's LCID as decimal text, by ref, together with the count
        /// argument 3, to the component's news call.
        /// </summary>
        public string GetNewsXML()
        {
            string currentLanguageCulture = TranslationManager.Instance.CurrentLanguage.LCID.ToString();

            try
            {
                return this.regSys.GetNewsXML(ref currentLanguageCulture, 3);
            }
            catch (COMException)
            {
                // On failure this returns the same Update-Info element that GetUpdateInfoXML uses,
                // so callers should expect that element as well as news markup.
                return string.Format("<Update-Info date=\"{0}\" msg=\"Unable to check for updates at the moment.\" target-version=\"\" url=\"\"/>", DateTime.Now);
            }
            catch (Exception)
            {
                return string.Format("<Update-Info date=\"{0}\" msg=\"Unable to check for updates at the moment.\" target-version=\"\" url=\"\"/>", DateTime.Now);
            }
        }

        /// <summary>
        /// Unlike the other fallbacks, the msg attribute here carries the exception message, so the
        /// returned element describes the failure. Nothing is thrown.
        /// </summary>
        public string GetAvailableLicenseInfoXML()
        {
            try
            {
                return this.regSys.GetAvailableLicenseInfoXML();
            }
            catch (COMException ex)
            {
                return string.Format("<Update-Info date=\"{0}\" msg=\"{1}\" target-version=\"\" url=\"\"/>", DateTime.Now, ex.Message);
            }
            catch (Exception ex)
            {
                return string.Format("<Update-Info date=\"{0}\" msg=\"{1}\" target-version=\"\" url=\"\"/>", DateTime.Now, ex.Message);
            }
        }

        /// <summary>
        /// The component answers with a double. Its last two digits must equal today's day and its
        /// millions-place pair must equal today's month; only then is the hundreds pair read, and
        /// any value above zero means available. For example, 5120315 on day 15 of month 5 gives
        /// day 15, month 5 and pair 3, so the result is true; the same number on any other day
        /// gives false.
        /// </summary>
        public bool IsNamedLicenseAvailable(string sLicenseName)
        {
            double dtEndDate = 0;
            bool retval = false;

            try
            {
                dtEndDate = this.regSys.IsNamedLicenseAvailable(ref sLicenseName);
                DateTime now = DateTime.Now;

                if (now.Day == (int)(dtEndDate % 100) &&
                    now.Month == (int)(dtEndDate / 1000000) % 100)
                {
                    // The division happens before the cast, so (5120315 / 100) % 100 is 3.15,
                    // which truncates to 3.
                    retval = (int)((dtEndDate / 100) % 100) > 0;
                }

            }
            catch (COMException ex)
            {
                // Both catch blocks rebuild the error from the message text alone through
                // RegSys4Exception.GetRegSys4Error. Most of the wrappers below follow the same
                // pattern.
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return retval;

        }

        /// <summary>
        /// Each notifier method differs only in the request type passed to RequestService. Plugin
        /// uses the plugin request type.
        /// </summary>
        public string GetServiceNotifier()
        {
            try
            {
                return this.regSys.RequestService(RegSysInterop.ERequestType.eREQUESTTYPE_SERVICE);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
        }

        public string GetUpgradeNotifier()
        {
            try
            {
                return this.regSys.RequestService(RegSysInterop.ERequestType.eREQUESTTYPE_UPGRADE);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
        }

        public string GetPluginNotifier()
        {
            try
            {
                return this.regSys.RequestService(RegSysInterop.ERequestType.eREQUESTTYPE_PLUGIN);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
        }

        /// <summary>
        /// Passes the component's licence XML through unchanged. Unlike the update and driver
        /// queries, errors here become RegSys4Exception rather than a fallback string.
        /// </summary>
        public string GetLicenseInfoXML()
        {
            string retval = String.Empty;
            try
            {
                retval = this.regSys.GetLicenseInfoXML();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return retval;
        }


        /// <summary>
        /// Same pass-through shape as GetLicenseInfoXML, for the component's build version text.
        /// </summary>
        public string GetBuildVersion()
        {
            string retval = String.Empty;
            try
            {
                retval = this.regSys.GetBuildVersion();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return retval;
        }

        /// <summary>
        /// Sends the feature name and an empty option string, both by ref, and ignores any option
        /// the component writes back.
        /// </summary>
        public int GetFeatureInfo(string sFeature)
        {
            double licInfo = 0;
            int info = 0;

            try
            {
                string featureOption = "";
                licInfo = this.regSys.GetFeatureInfo(ref sFeature, ref featureOption);
                DateTime now = DateTime.Now;

                if (now.Day == (int)(licInfo % 100) &&
                    now.Month == (int)(licInfo / 1000000) % 100)
                {
                    // After the same day and month check as IsNamedLicenseAvailable, the hundreds
                    // pair is returned as a number from 0 to 99. A failed check returns 0, the
                    // same as a feature with no info.
                    info = (int)((licInfo / 100) % 100);
                }

            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return info;
        }

        /// <summary>
        /// The XML is copied into a local because the interop call takes it by ref.
        /// </summary>
        private string GetDriversUpdateInfo(string driverUpdateDataXml)
        {
            string strResult = string.Empty;
            try
            {
                string driverUpdateData = driverUpdateDataXml;
                strResult = this.regSys.GetDriversUpdateInfo(ref driverUpdateData);
                return strResult;
            }
            catch (COMException ec)
            {
                // Failures are only written to Trace, with the error code for a COMException and
                // the stack trace otherwise. The fallback Update-Info element is then returned.
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo COMException: {0} - {1}", ec.ErrorCode, ec.Message));
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo Exception: {0}", e.StackTrace));
            }

            return string.Format("<Update-Info date=\"{0}\" msg=\"{1}\" target-version=\"\" url=\"\"/>", DateTime.Now, "Unable to check for updates at the moment.");
        }


        /// <summary>
        /// Returns the component's download URL for the given driver key. The key travels by ref in
        /// the same variable that then receives the result.
        /// </summary>
        public string GetDriverDownloadInfoXML(string sDriverPK)
        {
            string driverDownloadUrl;
            try
            {
                driverDownloadUrl = sDriverPK;
                driverDownloadUrl = this.regSys.GetDriverDownloadURL(ref driverDownloadUrl);
                return driverDownloadUrl;
            }
            catch (COMException ec)
            {
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo COMException: {0} - {1}", ec.ErrorCode, ec.Message));
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo Exception: {0}", e.StackTrace));
            }

            // On failure the caller receives an Update-Info XML element instead of a URL, so the
            // result must be checked before it is used as an address.
            return string.Format("<Update-Info date=\"{0}\" msg=\"{1}\" target-version=\"\" url=\"\"/>", DateTime.Now, "Unable to check for updates at the moment.");
        }

        /// <summary>
        /// Returns the translations of the given class.
        /// </summary>
        /// <param name="sClass"></param>
        /// <returns></returns>
        public string GetTranslations(string sClass)
        {
            string retval = string.Empty;
            string className = sClass;
            // Called through dynamic, so the member is bound at run time on the COM object. There
            // is no try block, so any exception from the call reaches the caller unwrapped.
            retval = ((dynamic)this.regSys).GetTranslations(ref className);
            return retval;
        }

        /// <summary>
        /// The driver ID goes by ref and the reboot flag as 1 or 0, through a call bound at run
        /// time. Failures are only traced.
        /// </summary>
        public bool SetDriverInstallResult(string sDriverID, int nInstallResult, bool bRebootRequired)
        {
            bool success = false;

            try
            {
                ((dynamic)this.regSys).SetDriverInstallResult(ref sDriverID, nInstallResult, bRebootRequired ? 1 : 0);
            }
            catch (COMException ec)
            {
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo COMException: {0} - {1}", ec.ErrorCode, ec.Message));
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo Exception: {0}", e.StackTrace));
            }

            return success;
        }

        public bool UploadDriversData()
        {
            bool success = false;

            try
            {
                // Starts the component's upload of driver data with argument 0. Failures are only
                // traced.
                this.regSys.UploadDriversData(0);
            }
            catch (COMException ec)
            {
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo COMException: {0} - {1}", ec.ErrorCode, ec.Message));
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo Exception: {0}", e.StackTrace));
            }

            return success;
        }

        /// <summary>
        /// Retrieves a list of all available hardware devices on the system and compares it to the drivers supported by RegSYS server.
        /// If RegSYS server has information about a driver for one of the devices, it is returned.
        /// Since this process can take about 20-60 seconds depending on the OS and hardware,
        /// it runs in the background in a different thread and raises events about the current progress.
        /// Results are returned as events!
        /// </summary>        
        public string GetLocalDriverInfoAsync()
        {
            string strLocalDriverInfo = "";
            try
            {
                // Only starts the scan with argument 0 and returns the empty string at once. The
                // device list arrives through the start, device-info, progress, error and stop
                // events raised by the Raise methods at the end of this class. A failure to start
                // is only traced.
                this.regSys.GetLocalDriversInfoAsync(0);
            }
            catch (COMException ec)
            {
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo COMException: {0} - {1}", ec.ErrorCode, ec.Message));
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("RegSys4.GetDriversUpdateInfo Exception: {0}", e.StackTrace));
            }
            return strLocalDriverInfo;
        }

        /// <summary>
        /// Gets the state of the current license
        /// </summary>
        /// <returns></returns>
        public ApplicationState GetApplicationState()
        {
            // now is read before the COM call and compared after it, so a call that spans midnight
            // fails the check.
            DateTime now = DateTime.Now;

            ApplicationState retval = RegSys4.ApplicationState.UNREGISTERED;
            double info = 0;

            try
            {
                info = this.regSys.GetApplicationState();

                if (now.Day == (int)(info % 100) &&
                    now.Month == (int)((int)(info / 1000000) % 100))
                {
                    // The state is the hundreds pair of the reply: 5000915 on day 15 of month 5
                    // gives 9, which is FULL. On a mismatch the result stays UNREGISTERED. A pair
                    // above 20 still casts, giving an ApplicationState value with no named member.
                    retval = (ApplicationState)(int)((info / 100) % 100);
                }
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return retval;
        }

        /// <summary>
        /// Removes the license file and restores the start license.
        /// </summary>
        public void RemoveLicenseFile()
        {
            try
            {
                // Both failure kinds are swallowed, so the caller cannot tell whether the file was
                // removed.
                this.regSys.RemoveLicenseFile();
            }
            catch (COMException)
            {

            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Removes the license
        /// </summary>
        public int RemoveLicense()
        {
            double retval = 0;
            try
            {
                // Calls the same interop member as RemoveLicenseFile above, but keeps its numeric
                // result and truncates it to int. A failure returns 0, the same as a reply of 0.
                retval = this.regSys.RemoveLicenseFile();
            }
            catch (COMException)
            {

            }
            catch (Exception)
            { }
            return (int)retval;
        }

        /// <summary>
        /// Does a preregistration of a serial.
        /// </summary>
        /// <param name="sSerial"></param>
        /// <param name="sEmail"></param>
        /// <returns></returns>
        public string PreRegisterSerial(string sSerial, string sEmail)
        {
            string retval = string.Empty;

            try
            {
                // The component's reply comes back through the out parameter.
                this.regSys.PreRegisterSerial(ref sSerial, ref sEmail, out retval);
                // If this follow-up GetApplicationState fails, the method throws RegSys4Exception
                // even though the preregistration call itself went through.
                ApplicationState appState = this.GetApplicationState();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return retval;
        }

        /// <summary>
        /// Registers a full serial.
        /// </summary>
        /// <param name="sSerial"></param>
        /// <returns></returns>
        public string RegisterSerial(string sSerial)
        {
            string retval = string.Empty;

            try
            {
                // The steps run in order: register, query state, then notify subscribers.
                this.regSys.RegisterSerial(ref sSerial, out retval);
                ApplicationState appState = this.GetApplicationState();
                // Because the event is raised inside the try, an exception from a subscriber is
                // caught and rethrown as RegSys4Exception, although the serial was already
                // registered.
                OnAppStateChanged?.Invoke(this, new EventArgs());
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return retval;
        }

        /// <summary>
        /// Registers a single feature and checks for it in the license if required.
        /// </summary>
        /// <param name="sFeatureName"></param>
        /// <param name="sFeatureUID"></param>
        /// <returns></returns>
        public bool RegisterFeatureUID(string sFeatureName, string sFeatureUID)
        {
            double retval = 0;

            try
            {
                // The reply is used directly, with no day and month check.
                retval = this.regSys.RegisterFeatureUID(ref sFeatureName, ref sFeatureUID);

            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            // Only a reply that truncates to exactly 1 yields true, so 1.7 gives true and 2 gives
            // false.
            if ((int)retval == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if a feature is available in the license currently
        /// </summary>
        /// <param name="sFeature"></param>
        /// <returns></returns>
        public bool IsFeatureAvailable(string sFeature)
        {
            double dtEndDate = 0;
            bool retval = false;

            try
            {
                // Uses the same day and month check and hundreds-pair rule as
                // IsNamedLicenseAvailable; a feature counts as available when the pair is above
                // zero.
                dtEndDate = this.regSys.IsFeatureAvailable(ref sFeature);
                DateTime now = DateTime.Now;

                if (now.Day == (int)(dtEndDate % 100) &&
                    now.Month == (int)(dtEndDate / 1000000) % 100)
                {
                    retval = (int)((dtEndDate / 100) % 100) > 0;
                }

            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return retval;
        }

        /// <summary>
        /// Checks if a single feature has been registered.
        /// </summary>
        /// <param name="sFeatureName"></param>
        /// <param name="sFeatureUID"></param>
        /// <returns></returns>
        public bool IsFeatureUIDRegistered(string sFeatureName, string sFeatureUID)
        {
            double retval = 0;

            try
            {
                // As in RegisterFeatureUID, the reply is used directly, and only a value that
                // truncates to 1 means registered.
                retval = this.regSys.IsFeatureUIDRegistered(ref sFeatureName, ref sFeatureUID);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if ((int)retval == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks how many named features (eg. AI_REMOTE_GROUP) of the same name (eg. "10071") are currently available in the runtime license <p/>
        /// </summary>
        /// <param name="sFeatureName"></param>
        /// <returns></returns>
        public int GetNamedFeaturesAvailable(string sFeatureName)
        {
            double retval = 0;

            try
            {
                // Returned as the truncated double with no date check, so 4.9 becomes 4. A failure
                // throws RegSys4Exception rather than returning 0.
                retval = this.regSys.GetNamedFeaturesAvailable(ref sFeatureName);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return (int)retval;
        }

        /// <summary>
        /// Returns the tag values of a named feature as an XML string.
        /// </summary>
        /// <param name="sFeatureName"></param>
        /// <param name="sTagName"></param>
        /// <returns></returns>
        public string GetNamedFeatureValues(string sFeatureName, string sTagName)
        {
            string retval = "";

            try
            {
                // The tag values come back as XML text, which this method does not parse.
                retval = this.regSys.GetNamedFeatureValues(ref sFeatureName, ref sTagName);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return retval;
        }

        /// <summary>
        /// Checks how many feature runs of the same name (eg. "123456") are currently available in the runtime license
        /// </summary>
        /// <param name="sFeatureName"></param>
        /// <returns></returns>
        public int GetNamedFeaturesTotal(string sFeatureName)
        {
            double retval = 0;

            try
            {
                // A truncated count with no date check, like GetNamedFeaturesAvailable.
                retval = this.regSys.GetNamedFeaturesTotal(ref sFeatureName);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return (int)retval;
        }
        /// <summary>
        /// Returns the number of issued usages of a count-limited feature
        /// </summary>
        /// <param name="sFeatureName"></param>
        /// <returns></returns>
        public int GetFeatureRunsUsed(string sFeatureName)
        {
            double retval = 0;

            try
            {
                // A truncated count with no date check.
                retval = this.regSys.GetFeatureRunsUsed(ref sFeatureName);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return (int)retval;
        }

        /// <summary>
        /// Returns the total number of available usages of a count-limited feature
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public int GetFeatureCountTotal(string feature)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // The reply uses a different packing from the methods above. The integer part must
                // end in today's day, its thousands pair must equal the month, and its four
                // fractional digits minus 456 must equal the year.
                retval = this.regSys.GetFeatureCountTotal(ref feature);

                if (now.Day == (int)retval % 100 &&
                now.Month == (int)(retval / 1000) % 100 &&
                now.Year == (int)(retval % 1 * 10000) % 10000 - 456)
                {
                    // The result is the single hundreds digit, from 0 to 9. For 5315 plus a
                    // fraction on day 15 of month 5: 5315 % 100 is 15, 5315 / 1000 truncates to 5,
                    // and (5315 / 100) truncates to 53, whose last digit 3 is returned. Any
                    // mismatch returns 0.
                    return (int)(retval / 100) % 10;
                }
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Returns the available usages of a count-limited feature
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public int GetFeatureCountAvailable(string feature)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Uses the same day, thousands-month and fractional-year check as
                // GetFeatureCountTotal, so only one decimal digit of the count comes through.
                retval = this.regSys.GetFeatureCountAvailable(ref feature);

                if (now.Day == (int)retval % 100 &&
                now.Month == (int)(retval / 1000) % 100 &&
                now.Year == (int)(retval % 1 * 10000) % 10000 - 456)
                {
                    return (int)(retval / 100) % 10;
                }
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Decrements a count-limited feature
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public int DecrementFeatureCount(string feature, int count)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Sends the decrement amount and decodes the reply as GetFeatureCountTotal does. A
                // reply that fails the date check returns 0, which cannot be told apart from a
                // zero count.
                retval = this.regSys.DecrementFeatureCount(ref feature, count);

                if (now.Day == (int)retval % 100 &&
                now.Month == (int)(retval / 1000) % 100 &&
                now.Year == (int)(retval % 1 * 10000) % 10000 - 456)
                {
                    return (int)(retval / 100) % 10;
                }
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Returns the number of available runs of a run-limited feature
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public int GetFeatureRunsAvailable(string feature)
        {
            double retval = 0;

            try
            {
                // Run-limited features come back as plain truncated numbers, without the date
                // check used by the count-limited methods above.
                retval = this.regSys.GetFeatureRunsAvailable(ref feature);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return (int)retval;
        }

        /// <summary>
        /// Returns the total number of runs of a run-limited feature
        /// </summary>
        /// <param name="feature"></param>
        /// <returns></returns>
        public int GetFeatureRunsTotal(string feature)
        {
            double retval = 0;

            try
            {
                // A truncated total, with no date check.
                retval = this.regSys.GetFeatureRunsTotal(ref feature);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return (int)retval;
        }

        /// <summary>
        /// Decrements a run-limited feature
        /// </summary>
        /// <param name="feature"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public int DecrementFeatureRuns(string feature, int count)
        {
            double retval = 0;

            try
            {
                // Sends the run decrement and returns the truncated reply directly.
                retval = this.regSys.DecrementFeatureRuns(ref feature, count);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return (int)retval;
        }

        /// <summary>
        /// Checks if the subscription is already activated.
        /// </summary>
        /// <returns></returns>
        public bool IsSubscriptionActive()
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // The check runs after the try, so a reply that merely fails it returns false
                // rather than throwing.
                retval = this.regSys.IsSubscriptionActive();

            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            // Same day and month check as IsNamedLicenseAvailable, but the hundreds pair must be
            // exactly 1; a pair of 2 gives false.
            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the unique subscription ID if the subscription has been activated.
        /// </summary>
        /// <returns></returns>
        public string GetSubscriptionId()
        {
            string retval = "";

            try
            {
                // Passes the id text through unchanged; a failure throws.
                retval = this.regSys.GetSubscriptionId();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return retval;
        }

        /// <summary>
        /// Returns the subscription currency ID if the subscription has been activated.
        /// </summary>
        /// <returns></returns>
        public string GetSubscriptionCurrency()
        {
            string retval = "";
            try
            {
                // Passes the currency text through unchanged; a failure throws.
                retval = this.regSys.GetSubscriptionCurrency();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return retval;
        }

        /// <summary>
        /// Returns the number of days left during a subscription.
        /// </summary>
        /// <returns></returns>
        public int GetRemainingSubscriptionDays()
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // The day and month are checked as elsewhere, but four payload digits are read
                // instead of two.
                retval = this.regSys.GetRemainingSubscriptionDays();

            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100)
            {
                // With 5036515 on day 15 of month 5, 5036515 / 100 is 50365.15, and 50365.15 %
                // 10000 leaves 365 days. A failed check returns 0.
                return (int)((retval / 100) % 10000);
            }

            return 0;
        }


        /// <summary>
        /// Gets the subscription license start date.
        /// </summary>
        /// <returns></returns>
        public DateTime? GetSubscriptionStartDate()
        {
            string retval = null;

            try
            {
                // The start date arrives as text. A COM failure throws RegSys4Exception.
                retval = this.regSys.GetSubscriptionStartDate();

            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (retval != null)
            {
                try
                {
                    // Parsed with DateTime.Parse in the current culture. Null or unparseable text
                    // gives null rather than an exception.
                    return DateTime.Parse(retval);
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the subscription license end date.
        /// </summary>
        /// <returns></returns>
        public DateTime? GetSubscriptionEndDate()
        {
            string retval = null;

            try
            {
                // Same string-to-date handling as GetSubscriptionStartDate.
                retval = this.regSys.GetSubscriptionEndDate();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (retval != null)
            {
                try
                {
                    return DateTime.Parse(retval);
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the number of available usages of this subscription license.
        /// </summary>
        /// <returns></returns>
        public int GetSubscriptionQuantityTotal()
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {

                // Day and month are checked as elsewhere, with the quantity in the hundreds pair,
                // so the result ranges from 0 to 99.
                retval = this.regSys.GetSubscriptionQuantityTotal();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100)
            {
                return (int)((retval / 100) % 100);
            }

            return 0;
        }

        /// <summary>
        /// Gets the number of remaining usages of this subscription license.
        /// </summary>
        /// <returns></returns>
        public int GetSubscriptionQuantityAvailable()
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Same packing and range as GetSubscriptionQuantityTotal.
                retval = this.regSys.GetSubscriptionQuantityAvailable();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100)
            {
                return (int)((retval / 100) % 100);
            }

            return 0;
        }

        /// <summary>
        /// Gets the reactivation end date for a specific subscription license number
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public DateTime? GetSubscriptionQuantityEndDate(string number)
        {
            string retval = null;
            try
            {
                // The number goes by ref, and the reply is parsed like the subscription dates
                // above.
                retval = this.regSys.GetSubscriptionQuantityEndDate(ref number);

            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (retval != null)
            {
                try
                {
                    return DateTime.Parse(retval);
                }
                catch
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Checks if the user can remove this licence or is the licence fix
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool IsSubscriptionQuantityRemovable(string number)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // The yes-or-no quantity methods from here on share one rule: today's day and
                // month must match, and the hundreds pair must be exactly 1.
                retval = this.regSys.IsSubscriptionQuantityRemovable(ref number);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks if there is a subscription quantity licence with this number.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool IsSubscriptionQuantityExisting(string number)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Applies the pair-equals-1 rule to the existence reply.
                retval = this.regSys.IsSubscriptionQuantityExisting(ref number);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// id subscription is removed
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool IsSubscriptionQuantityRemoved(string number)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Applies the pair-equals-1 rule to the removal reply.
                retval = this.regSys.IsSubscriptionQuantityRemoved(ref number);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                    now.Month == (int)(retval / 1000000) % 100 &&
                    (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reactivates a subscription quantity number.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool ReactivateSubscriptionQuantity(string number)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Applies the pair-equals-1 rule to the reactivation reply.
                retval = this.regSys.ReactivateSubscriptionQuantity(ref number);

            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns all quantity license numbers listed in the current license.
        /// </summary>
        /// <returns></returns>
        public string GetSubscriptionQuantityNumbers()
        {
            string retval = "";

            try
            {
                // Returns the component's list text unparsed; the component decides its format.
                retval = this.regSys.GetSubscriptionQuantityNumbers();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return retval;
        }

        /// <summary>
        /// Returns all feature names listed in the current license.
        /// </summary>
        /// <returns></returns>
        public string GetSubscriptionQuantityFeatures()
        {
            string retval = "";

            try
            {
                // Returns the component's feature list text unparsed.
                retval = this.regSys.GetSubscriptionQuantityFeatures();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return retval;
        }

        /// <summary>
        /// Requests a price quote for a given quantity.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public string GetSubscriptionQuantityPrice(int count)
        {
            string retval = "";

            try
            {
                // The int is widened into a double local because the interop call takes it by ref.
                // The quote text is returned as is.
                double quantity = count;
                retval = this.regSys.GetSubscriptionQuantityPrice(ref quantity);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            return retval;
        }

        /// <summary>
        /// Adds an amount to the current subscription quantity license.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool AddSubscriptionQuantity(int count)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Same by-ref double conversion. The result is true only when the reply passes the
                // day and month check with a pair of 1.
                double quantity = count;
                retval = this.regSys.AddSubscriptionQuantity(ref quantity);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decrements an amount from the current subscription quantity license.
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool DecrementSubscriptionQuantity(int count)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Same by-ref double conversion and pair-equals-1 rule as AddSubscriptionQuantity.
                double quantity = count;
                retval = this.regSys.DecrementSubscriptionQuantity(ref quantity);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }




        /// <summary>
        /// Sign a subscription quantity license for a given consumer.
        /// </summary>
        /// <param name="number"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool RegisterSubscriptionQuantity(string number, string name)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Number and name go by ref, and the reply is read with the pair-equals-1 rule.
                retval = this.regSys.RegisterSubscriptionQuantity(ref number, ref name);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes all subscription quantity licenses.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool RemoveSusbscriptionQuantity(string number)
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Number goes by ref, and the reply is read with the pair-equals-1 rule.
                retval = this.regSys.RemoveSusbscriptionQuantity(ref number);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes all subscription quantity licences.
        /// </summary>
        /// <param name="names"></param>
        /// <returns></returns>
        public bool RemoveSusbscriptionQuantities(string[] names)
        {
            // A null or empty list returns false without reaching the component; any other array
            // is passed as is.
            if (names == null || names.Length == 0)
            {
                return false;
            }

            DateTime now = DateTime.Now;
            double retval = 0;
            try
            {
                retval = this.regSys.RemoveSusbscriptionQuantities(names);
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Cancels the subscription
        /// </summary>
        /// <returns></returns>
        public bool CancelSusbscription()
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Calls CancelSubscription on the interop interface and applies the pair-equals-1
                // rule.
                retval = this.regSys.CancelSubscription();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Activates a subscription
        /// </summary>
        /// <returns></returns>
        public bool ActivateSusbscription()
        {
            DateTime now = DateTime.Now;
            double retval = 0;

            try
            {
                // Calls ActivateSubscription on the interop interface and applies the
                // pair-equals-1 rule.
                retval = this.regSys.ActivateSubscription();
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }

            if (now.Day == (int)(retval % 100) &&
                now.Month == (int)(retval / 1000000) % 100 &&
                (int)((retval / 100) % 100) == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the license start date.
        /// </summary>
        /// <returns></returns>
        public DateTime? GetLicenseStartDate()
        {
            DateTime now = DateTime.Now;

            try
            {
                // The reply is a ten-digit layout read from the left as YY, cM, DD, MM, cD, where
                // cD and cM are the check day and month, DD and MM the licence day and month, and
                // YY is added to 2000. If the check fails, the method falls through to return
                // null.
                double retval = this.regSys.GetLicenseStartDate();

                if (now.Day == (int)(retval % 100) &&
                    now.Month == (int)((int)(retval / 1000000) % 100))
                {
                    const int CHECK_FOR_UNLIMITED_VALUE = 1;
                    const int CHECK_FOR_MONTH_VALUE = 14;
                    const int CHECK_FOR_DAY_VALUE = 66;

                    // Each field is two digits at its own place: the day is at the ten-thousands
                    // place, the month at the hundreds place, and the year at the hundred-millions
                    // place.
                    int days = (int)(retval / 10000) % 100;
                    int month = (int)(retval / 100) % 100;
                    int year = 2000 + (int)((retval / 100000000) % 100);

                    if ((CHECK_FOR_UNLIMITED_VALUE == year) && (CHECK_FOR_MONTH_VALUE == month) && (CHECK_FOR_DAY_VALUE == days))
                    {
                        return null;
                    }
                    else
                    {
                        // An impossible day or month makes the DateTime constructor throw
                        // ArgumentOutOfRangeException, which the catch below rethrows as
                        // RegSys4Exception.
                        return new DateTime(year, month, days);
                    }
                }
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return null;
        }


        /// <summary>
        /// Gets the license end date.
        /// </summary>
        /// <returns></returns>
        public DateTime? GetLicenseEndDate()
        {
            DateTime now = DateTime.Now;

            try
            {
                // Same layout and check as GetLicenseStartDate.
                double retval = this.regSys.GetLicenseEndDate();

                if (now.Day == (int)(retval % 100) &&
                    now.Month == (int)((int)(retval / 1000000) % 100))
                {
                    const int CHECK_FOR_UNLIMITED_VALUE = 2001;
                    const int CHECK_FOR_MONTH_VALUE = 14;
                    const int CHECK_FOR_DAY_VALUE = 66;

                    int days = (int)(retval / 10000) % 100;
                    int month = (int)(retval / 100) % 100;
                    int year = 2000 + (int)((retval / 100000000) % 100);

                    // The combination year 2001, month 14, day 66 returns null. Month 14 cannot
                    // form a real date, so this branch is the only way such a value avoids the
                    // DateTime constructor's exception.
                    if ((CHECK_FOR_UNLIMITED_VALUE == year) && (CHECK_FOR_MONTH_VALUE == month) && (CHECK_FOR_DAY_VALUE == days))
                    {
                        return null;
                    }
                    else
                    {
                        return new DateTime(year, month, days);
                    }
                }
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Gets the number of remaining runtime days if using a runtime license.
        /// </summary>
        /// <returns></returns>
        public int? GetRemainingRuntimeDays()
        {
            int days = 0;
            DateTime now = DateTime.Now;

            try
            {

                // days is filled only when the usual day and month check passes, using four
                // payload digits as in GetRemainingSubscriptionDays.
                double temp = this.regSys.GetRemainingRuntimeDays();

                if (now.Day == (int)(temp % 100) &&
                    now.Month == (int)((int)(temp / 1000000) % 100))
                {
                    days = (int)((temp / 100) % 10000);
                }

                // This comparison runs whatever the check's outcome, so any reply above
                // 3000000000000 yields null. Otherwise a failed check yields 0.
                const long INFINITE_DAYS = 3000000000000;
                if (INFINITE_DAYS < temp)
                {
                    return null;

                }
            }
            catch (COMException ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            catch (Exception ex)
            {
                throw RegSys4Exception.GetRegSys4Error(ex.Message);
            }
            return days;
        }

        #endregion
        #region Events
        #region Driver Search Events

        /// <summary>
        /// Callback target bound in the constructor. It builds the args and invokes the event only
        /// when a handler is attached; the Int32 value widens to Int64.
        /// </summary>
        private void RaiseOnDriverSearchStartEvent(Int32 DeviceCount)
        {
            DriverSearchStartEventArgs e = new DriverSearchStartEventArgs(DeviceCount);
            
            if (this.OnDriverSearchStartEvent != null)
            {
                this.OnDriverSearchStartEvent(this, e);
            }
        }

        /// <summary>
        /// Forwards the end-of-search result code in the same way.
        /// </summary>
        private void RaiseOnDriverSearchStopEvent(Int32 resultcode)
        {
            DriverSearchStopEventArgs e = new DriverSearchStopEventArgs(resultcode);

            if (this.OnDriverSearchStopEvent != null)
            {
                this.OnDriverSearchStopEvent(this, e);
            }
        }

        /// <summary>
        /// Forwards one device report; index and count widen to Int64 and the text passes through.
        /// </summary>
        private void RaiseOnDriverSearchDeviceInfoEvent(Int32 lDeviceIndex, Int32 lDeviceCount, string bstrcDeviceInfo)
        {
            DriverSearchDeviceInfoEventArgs e = new DriverSearchDeviceInfoEventArgs(lDeviceIndex, lDeviceCount, bstrcDeviceInfo);
            if (this.OnDriverSearchDeviceInfoEvent != null)
            {
                this.OnDriverSearchDeviceInfoEvent(this, e);
            }
        }

        /// <summary>
        /// The cancel flag goes into the args by value, handlers may set e.Cancel, and the final
        /// value is written back to the ref parameter so the component sees it. With no handler
        /// attached, the flag stays as the component passed it.
        /// </summary>
        private void RaiseOnDriverSearchProgressEvent(Int32 lCurrentPosition, Int32 lEndPosition, ref bool bCancel)
        {
            DriverSearchProgressEventArgs e = new DriverSearchProgressEventArgs(lCurrentPosition, lEndPosition, ref bCancel);
            if (this.OnDriverSearchProgressEvent != null)
            {
                this.OnDriverSearchProgressEvent(this, e);
                bCancel = e.Cancel;
            }
        }

        /// <summary>
        /// Handlers see the code and text. The args object is dropped after they return.
        /// </summary>
        private void RaiseOnDriverSearchErrorEvent(Int32 errorcode, string errortext)
        {
            DriverSearchErrorEventArgs e = new DriverSearchErrorEventArgs(errorcode, errortext);
            if (this.OnDriverSearchErrorEvent != null)
            {
                this.OnDriverSearchErrorEvent(this, e);
            }
        }
        /// <summary>
        /// Sets its out flag to true on every call.
        /// </summary>
        private void CancelEventHandler(out bool bCancel)
        {
            bCancel = true;
        }

        #endregion

        #endregion
        #endregion
    }
}
