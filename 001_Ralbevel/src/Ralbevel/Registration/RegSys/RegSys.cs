/*
 * Wraps a COM licensing component as a process-wide singleton that reports registration state,
 * demo and update days, notifier URLs, feature flags, update info and news. The constructor takes
 * the demo limits and program name from entry-assembly attributes, gets a licensed class factory,
 * builds a licence string and creates the IEMRegSys7 instance. It then caches a first state.
 * Numeric replies embed today's day, month and an offset year next to a status digit, and are
 * trusted only when these match the local clock. IsLocked reads the cached state, which only
 * RetrieveRegState updates.
 */
using EMRegSysLib;
using Ralbevel.ApplicationUtils;
using Ralbevel.ClassFactory2;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Thread = System.Threading.Thread;

namespace Ralbevel.Registration.RegSys
{
	public sealed class RegSys : ComObject, IDisposable
	{
		public enum KeyType
		{
			DEMOKEY,
			FULLKEY,
			INVALID,
			ALREADYDEMO,
			PLUGINKEY,
			UNKOWN_BECAUSE_OFFLINE
		}

		public enum RegStates
		{
			REGISTERED,
			REGISTEREDDEMO,
			FREEDEMO,
			FREEDEMO_EXPIRED,
			REGISTEREDDEMO_EXPIRED,
			UNREGISTERED,
			// Names used by the dialogs for a full, valid licence: REGISTERED here.
			FULL = REGISTERED,
			VALID = REGISTERED
		}

		public enum NotifierType
		{
			SERVICE,
			UPGRADE,
			PLUGIN
		}

		/// <summary>
		/// The explicit static constructor defers creating the instance until Instance is first
		/// read, and the runtime runs that initializer once.
		/// </summary>
		private class SharedInstanceHolder
		{
			internal static readonly RegSys SharedInstance = new RegSys();

			static SharedInstanceHolder()
			{
			}
		}

		public static RegSys Instance => SharedInstanceHolder.SharedInstance;

		private IEMRegSys7 iEMRegSys7 { get; set; }

		private RegStates internalRegState { get; set; }

		private ComObject.LibraryHandle libraryHandle { get; set; }

		private string strProgramName;


		/// <summary>
		/// These defaults are always overwritten by the constructor, either from its argument or
		/// from an assembly attribute.
		/// </summary>
		private int _iMaxFreeDemoDays { get; set; } = 3;


		private int _iMaxRegisteredDemoDays { get; set; } = 7;


		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		public int RemainingUpdateDays => RetrieveRemainingUpdateDays();

		public int MaxFreeDemoDays => _iMaxFreeDemoDays;

		public int MaxRegisteredDemoDays => _iMaxRegisteredDemoDays;

		public RegStates RegState => RetrieveRegState();

		public int OverallDemoDays => RetrieveOverallDemoDays();

		public int RemainingDemoDays => RetrieveRemainingDemoDays();

		public string UpdateUrl => RetrieveUpdateUrl();

		public UpdateInfo GetUpdateInfo => RetrieveUpdateInfo();

		public string ServiceNotifierUrl => RetrieveServiceNotifierUrl();

		public string UpgradeNotifierUrl => RetrieveUpgradeNotifierUrl();

		public string PluginNotifierUrl => RetrievePluginNotifierUrl();

		public double FeatureFlags => RetrieveFeatureFlags();

		/// <summary>
		/// Reads the cached state without querying the component. REGISTERED, FREEDEMO and
		/// REGISTEREDDEMO unlock, and every other state locks.
		/// </summary>
		public bool IsLocked
		{
			get
			{
				if (internalRegState == RegStates.REGISTERED || internalRegState == RegStates.FREEDEMO || internalRegState == RegStates.REGISTEREDDEMO)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// A negative argument means the limit comes from the entry assembly, and Instance passes
		/// none. A missing attribute throws a plain Exception before the try block, so it is not
		/// turned into MissingComponentException.
		/// </summary>
		private RegSys(int nFreeDemoDays = -1, int nRegisteredDemoDays = -1)
		{
            Assembly entryAssembly = Assembly.GetEntryAssembly();

            if (nFreeDemoDays < 0)
			{
				AssemblyEMRegSysFreeDemoDays assemblyEMRegSysFreeDemoDays = (AssemblyEMRegSysFreeDemoDays)Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyEMRegSysFreeDemoDays));
				if (assemblyEMRegSysFreeDemoDays == null)
				{
					throw new Exception("AssemblyEMRegSysFreeDemoDays nicht korrekt \r\n");
				}
				_iMaxFreeDemoDays = assemblyEMRegSysFreeDemoDays.EMRegSysFreeDemoDays;
			}
			else
			{
				_iMaxFreeDemoDays = nFreeDemoDays;
			}
			if (nRegisteredDemoDays < 0)
			{
				AssemblyEMRegSysRegisteredDemoDays assemblyEMRegSysRegisteredDemoDays = (AssemblyEMRegSysRegisteredDemoDays)Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyEMRegSysRegisteredDemoDays));
				if (assemblyEMRegSysRegisteredDemoDays == null)
				{
					throw new Exception("AssemblyEMRegSysRegisteredDemoDays nicht korrekt \r\n");
				}
				_iMaxRegisteredDemoDays = assemblyEMRegSysRegisteredDemoDays.EMRegSysRegisteredDemoDays;
			}
			else
			{
				_iMaxRegisteredDemoDays = nRegisteredDemoDays;
			}
			// The description text becomes the program name passed by reference to the component
			// calls.
			string description = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(entryAssembly, typeof(AssemblyDescriptionAttribute))).Description;
			strProgramName = description;
			try
			{
				IClassFactory2 classFactory = null;
				// If the registered in-process class object cannot be obtained, the COMException
				// is traced and the factory is taken from the library loaded by name. Its handle
				// is kept in libraryHandle.
				try
				{
					classFactory = CoGetClassObject(typeof(CoEMRegSysClass).GUID, CLSCTX.CLSCTX_INPROC_SERVER, IntPtr.Zero, typeof(IClassFactory2).GUID) as IClassFactory2;
				}
				catch (COMException ex)
				{
					AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Error, 0, ex.Message);
					libraryHandle = ComObject.LibraryHandle.Load("MakeHREsult");
					classFactory = GetClassFactory2(libraryHandle, typeof(CoEMRegSysClass).GUID);
				}
				// Each salt character is followed by the next character of the requested key, and
				// the key restarts when it runs out, so the result is twice the salt length. For
				// example, salt abc with key XY gives aXbYcX. An empty key makes Substring throw.
				string text = classFactory.RequestLicKey(0);
				string text2 = "<license-salt>";
				int length = text2.Length;
				int length2 = text.Length;
				string text3 = "";
				int index = 0;
				for (int i = 0; i < length; i++)
				{
					text3 += text2.Substring(i, 1);
					if (index >= length2)
					{
						index = 0;
					}
					text3 += text.Substring(index, 1);
					index++;
				}

				iEMRegSys7 = (IEMRegSys7)classFactory.CreateInstanceLic(null, null, typeof(IEMRegSys7).GUID, text3);
				if (iEMRegSys7 != null)
				{
					RetrieveRegState();
				}
			}
			catch (COMException ex2)
			{
				AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, ex2.Message);
				Trace.WriteLine(ex2.Message);
				throw new Exceptions.MissingComponentException("MakeHREsult", Exceptions.ActionType.OfferRepairAndOrUpdateFromBugreport);
			}
			catch (Exception ex3)
			{
				AppHelper.Instance.Tracer.TraceEvent(TraceEventType.Critical, 0, ex3.Message);
				Trace.WriteLine(ex3.Message);
				throw new Exceptions.MissingComponentException("MakeHREsult", Exceptions.ActionType.OfferRepairAndOrUpdateFromBugreport);
			}
		}

		private RegStates RetrieveRegState()
		{
			DateTime now = DateTime.Now;
			// The state starts as FREEDEMO_EXPIRED, so a reply whose embedded date does not match
			// today keeps it. The day is the last two whole digits, the status is the hundreds
			// digit and the month is the thousands pair. The first four fraction digits minus 456
			// must equal the year. For example, a whole part of 3415 on day 15 of month 3 passes
			// the day and month tests with status 4.
			internalRegState = RegStates.FREEDEMO_EXPIRED;
			double productStateEx = iEMRegSys7.GetProductStateEx(ref strProgramName, _iMaxFreeDemoDays, _iMaxRegisteredDemoDays);
			if ((int)productStateEx % 100 == now.Day && (int)(productStateEx / 1000.0) % 100 == now.Month && (int)(productStateEx % 1.0 * 10000.0) % 10000 - 456 == now.Year)
			{
				// Status 4 or higher gives REGISTERED, 3 gives REGISTEREDDEMO, 2 gives
				// REGISTEREDDEMO_EXPIRED and 1 gives FREEDEMO. Status 0 gives UNREGISTERED only
				// when both limits are zero or negative.
				int num = (int)(productStateEx / 100.0) % 10;
				if (num >= 4)
				{
					internalRegState = RegStates.REGISTERED;
				}
				else if (num >= 3)
				{
					internalRegState = RegStates.REGISTEREDDEMO;
				}
				else if (num >= 2)
				{
					internalRegState = RegStates.REGISTEREDDEMO_EXPIRED;
				}
				else if (num >= 1)
				{
					internalRegState = RegStates.FREEDEMO;
				}
				else
				{
					internalRegState = ((_iMaxFreeDemoDays <= 0 && _iMaxRegisteredDemoDays <= 0) ? RegStates.UNREGISTERED : RegStates.FREEDEMO_EXPIRED);
				}
			}
			return internalRegState;
		}

		/// <summary>
		/// Returns -1 unless a fresh state read gives REGISTERED. The reply's thousands part must
		/// equal month times day, or that product plus one, in which case 1000 is added. Any other
		/// value yields 0. On day 10 of month 4 the product is 40, so 40123 gives 123 and 41123
		/// gives 1123.
		/// </summary>
		private int RetrieveRemainingUpdateDays()
		{
			int result = 0;
			DateTime now = DateTime.Now;
			if (RegState == RegStates.REGISTERED)
			{
				double remainingUpdateDays = iEMRegSys7.GetRemainingUpdateDays(ref strProgramName);
				if ((int)(remainingUpdateDays / 1000.0) == now.Month * now.Day)
				{
					result = (int)(remainingUpdateDays % 1000.0);
				}
				else if ((int)(remainingUpdateDays / 1000.0) == now.Month * now.Day + 1)
				{
					result = (int)(remainingUpdateDays % 1000.0) + 1000;
				}
				else
				{
					result = 0;
				}
				return result;
			}
			return -1;
		}

		private int RetrieveOverallDemoDays()
		{
			return iEMRegSys7.GetMaxDemoDays(ref strProgramName, _iMaxFreeDemoDays);
		}

		private int RetrieveRemainingDemoDays()
		{
			return iEMRegSys7.GetProductRemainigDemoDays(ref strProgramName, _iMaxFreeDemoDays, _iMaxRegisteredDemoDays);
		}

		/// <summary>
		/// A null serial throws, and a serial of any length other than 34 is rejected without
		/// calling the component. Registering does not refresh the cached state, so IsLocked
		/// changes only after a RegState read.
		/// </summary>
		public KeyType registerSerial(string sSerial)
		{
			if (sSerial.Length != 34)
			{
				return KeyType.INVALID;
			}
			double num = iEMRegSys7.RegisterProduct(ref sSerial, ref strProgramName);
			// This exact-equality test runs before any date decoding.
			if (num == 45657.798365)
			{
				return KeyType.UNKOWN_BECAUSE_OFFLINE;
			}
			DateTime now = DateTime.Now;
			// The date check is the same as in RetrieveRegState. Hundreds digit 5 gives FULLKEY, 7
			// gives PLUGINKEY, 3 gives ALREADYDEMO and 1 gives DEMOKEY.
			if ((int)num % 100 == now.Day && (int)(num / 1000.0) % 100 == now.Month && (int)(num % 1.0 * 10000.0) % 10000 - 456 == now.Year)
			{
				if ((int)(num / 100.0) % 10 == 5)
				{
					return KeyType.FULLKEY;
				}
				if ((int)(num / 100.0) % 10 == 7)
				{
					return KeyType.PLUGINKEY;
				}
				if ((int)(num / 100.0) % 10 == 3)
				{
					return KeyType.ALREADYDEMO;
				}
				if ((int)(num / 100.0) % 10 == 1)
				{
					return KeyType.DEMOKEY;
				}
				return KeyType.INVALID;
			}
			return KeyType.INVALID;
		}

		private string RetrieveUpdateUrl()
		{
			try
			{
				return iEMRegSys7.GetUpdateURL(ref strProgramName);
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
			// When the component fails, the message is traced and an empty string is returned.
			return string.Empty;
		}

		/// <summary>
		/// Unlike the update URL, the three notifier lookups let component exceptions reach the
		/// property reader.
		/// </summary>
		private string RetrieveServiceNotifierUrl()
		{
			return iEMRegSys7.RequestService(ref strProgramName, ERequestType.RT_SERVICE);
		}

		private string RetrieveUpgradeNotifierUrl()
		{
			return iEMRegSys7.RequestService(ref strProgramName, ERequestType.RT_UPGRADE);
		}

		private string RetrievePluginNotifierUrl()
		{
			return iEMRegSys7.RequestService(ref strProgramName, ERequestType.RT_PLUGIN);
		}

		private double RetrieveFeatureFlags()
		{
			return iEMRegSys7.GetFeatureFlags(ref strProgramName);
		}

		public string GetUpdateInfoXML()
		{
			return RetrieveUpdateInfoXML();
		}

		/// <summary>
		/// Two empty strings are passed by reference instead of the program name. On failure the
		/// exception is shown with the thread id, and a minimal document with an empty
		/// ProductUpdate element and the current time as its date is returned.
		/// </summary>
		private string RetrieveUpdateInfoXML()
		{
			try
			{
				string text = string.Empty;
				string text2 = string.Empty;
				return iEMRegSys7.GetUpdateInfoXML(ref text, ref text2);
			}
			catch (Exception ex)
			{
				MessageBox.Show(Thread.CurrentThread.ManagedThreadId + ": " + ex.ToString());
			}
			return string.Format("<UpdateInfo {0}><ProductUpdate /></UpdateInfo>", string.Format("date=\"{0}\"", DateTime.Now));
		}

		/// <summary>
		/// FileName may be absent and then becomes empty. The other three children are read
		/// directly, so a missing one or a parse error is traced and yields null. When nothing
		/// matches Strings.cProductUpdate, a default UpdateInfo is returned.
		/// </summary>
		private UpdateInfo RetrieveUpdateInfo()
		{
			try
			{
				XElement xElement = XElement.Parse(RetrieveUpdateInfoXML()).XPathSelectElement(Strings.cProductUpdate);
				if (xElement != null)
				{
					return new UpdateInfo((xElement.Element(Strings.cFileName) != null) ? xElement.Element(Strings.cFileName).Value : "", xElement.Element(Strings.cLocalFilePath).Value ?? "", xElement.Element(Strings.cServerFilePath).Value ?? "", xElement.Element(Strings.cFileSizeWithUnit).Value ?? "");
				}
				return new UpdateInfo();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
			return null;
		}

		public string GetNewsXML()
		{
			return RetrieveNewsXML();
		}

		/// <summary>
		/// Queries and parses the news on every read. Returns the default view over the Item
		/// children of the first Items element anywhere in the document.
		/// </summary>
		public ICollectionView News
		{
			get
			{
				XElement xElement = XElement.Parse(RetrieveNewsXML());
				return CollectionViewSource.GetDefaultView(xElement.XPathSelectElement("//Items").Elements("Item"));
			}
		}

		/// <summary>
		/// Sends the UI culture's LCID as a decimal string, with 3 as the last argument. On failure
		/// it shows a message box and returns the same fallback document as RetrieveUpdateInfoXML.
		/// </summary>
		private string RetrieveNewsXML()
		{
			string text = Thread.CurrentThread.CurrentUICulture.LCID.ToString();
			try
			{
                return iEMRegSys7.GetNewsXML(ref strProgramName, ref text, 3);
			}
			catch (Exception ex)
			{
				MessageBox.Show(Thread.CurrentThread.ManagedThreadId + ": " + ex.ToString());
			}
			return string.Format("<UpdateInfo {0}><ProductUpdate /></UpdateInfo>", string.Format("date=\"{0}\"", DateTime.Now));
		}
	}
}
