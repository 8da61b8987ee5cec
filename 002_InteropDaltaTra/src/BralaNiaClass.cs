/*
 * Declares a COM-imported class. Each extern member has no managed body, and the runtime forwards
 * every call to a native COM object that `new BralaNiaClass()` creates from the class GUID, so all
 * state lives in that object and no managed logic runs here. The public virtual members form the
 * widest call set, ending in five driver calls that no explicit set repeats. The explicit
 * implementations repeat the same signatures for IBralaNia3, IBralaNia2 and IBralaNia, and each of
 * those sets is an ordered prefix of the one before it, so the interface type a caller holds
 * decides which calls it can reach. Strings cross as BSTRs and results come back as doubles or
 * BSTR strings. The class attributes name _IEMRegSysEvents as its COM event source, and the class
 * also implements _IBralaNiaEvents_Event.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.DaltaTra
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("4ADF112E-7CAE-4AF4-AFFE-D77B50F88700")]
	[ComSourceInterfaces("Interop.DaltaTra._IEMRegSysEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport]
	public partial class BralaNiaClass : IBralaNia4, BralaNia, IBralaNia3, IBralaNia2, IBralaNia, _IBralaNiaEvents_Event
	{
		/// <summary>
		/// A call through a BralaNiaClass-typed reference lands here. The marshaller converts the
		/// returned BSTR to a managed string and releases the native copy. Because the member is
		/// virtual, a derived class can override it, but calls made through IBralaNia3, IBralaNia2
		/// or IBralaNia still go to their own explicit members further down.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetVersion();

		/// <summary>
		/// Uses the same return marshalling as GetVersion: one BSTR comes out and the interop layer
		/// converts and releases it. There are no input arguments to prepare.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetBuildVersion();

		/// <summary>
		/// strSerialKey is [In] ref, so the key goes out as a pointer to a BSTR, but changes the
		/// native side makes to it are not copied back. strLicense is out only, so whatever it held
		/// before the call is ignored and it receives a new string. Because PreserveSig is not set,
		/// a failing HRESULT from the native call surfaces as an exception rather than as the
		/// double result.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double RegisterSerial([MarshalAs(UnmanagedType.BStr)][In] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

		/// <summary>
		/// Takes no arguments and returns a raw double. This wrapper does no range check, so
		/// callers see exactly the value the COM object reports.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double GetApplicationState();

		/// <summary>
		/// Returns a double rather than an integer, so a caller comparing it with a whole day count
		/// must allow for a fractional value. Nothing here rounds it.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double GetRemainingRuntimeDays();

		/// <summary>
		/// Returns the start as a double, while the subscription date getters further down return
		/// strings. License dates and subscription dates therefore need different handling on the
		/// managed side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetLicenseStartDate();

		/// <summary>
		/// Pairs with GetLicenseStartDate and uses the same double form. The wrapper does not
		/// relate the two values to each other or check their order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetLicenseEndDate();

		/// <summary>
		/// The result comes back as a BSTR converted to a managed string. Nothing here parses or
		/// validates the text, so callers receive it raw.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetLicenseInfoXML();

		/// <summary>
		/// Takes no arguments, so it acts on whatever state the native object holds for this
		/// instance. RemoveLicenseFile further down is a separate entry with the same shape.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double RemoveLicense();

		/// <summary>
		/// Both strings go in as [In] ref BSTRs, so the native side receives pointers, but its
		/// edits are not copied back into the caller's variables. The result is a double whatever
		/// strInfoType holds.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetFeatureInfo([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strInfoType);

		/// <summary>
		/// Sends two [In] ref strings and returns a double. IsFeatureUIDRegistered below takes the
		/// same pair of arguments in the same order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double RegisterFeatureUID([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

		/// <summary>
		/// Has the same two-string signature as RegisterFeatureUID, in the same order. The answer
		/// arrives as a double, not a bool, so callers must compare it themselves.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double IsFeatureUIDRegistered([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureUID);

		/// <summary>
		/// Takes one [In] ref feature name and returns a double. GetNamedFeaturesAvailable below
		/// has an identical signature, and the two differ only in which native entry they reach.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double GetNamedFeaturesTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// Twin of GetNamedFeaturesTotal with the same single-string input. The wrapper keeps no
		/// link between the two results.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double GetNamedFeaturesAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// Takes a feature name and strValueTag, both [In] ref BSTRs, and returns one BSTR. Any
		/// multiple values would have to arrive inside that single string for the caller to split.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetNamedFeatureValues([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strValueTag);

		/// <summary>
		/// Starts a Count group of three calls: total, available and decrement. The Runs group
		/// below mirrors it, and each call takes the feature name as an [In] ref BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetFeatureCountTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// Same signature as GetFeatureCountTotal. Nothing here checks that the available figure
		/// stays within the total.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetFeatureCountAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// lCounts is passed by value as a 32-bit int. The wrapper forwards zero or negative values
		/// unchanged and leaves any bounds to the native object.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double DecrementFeatureCount([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);

		/// <summary>
		/// Opens the Runs group, which, unlike the Count group, also has a Used getter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetFeatureRunsTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// Same single-string shape as GetFeatureRunsTotal. The results are independent doubles,
		/// and no relation between them is enforced here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetFeatureRunsAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// Only the Runs group has a Used query; the Count group above offers total and available
		/// alone.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double GetFeatureRunsUsed([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// lRuns is a by-value int, so a value above int.MaxValue cannot be expressed. The native
		/// object receives the value with no clamping here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double DecrementFeatureRuns([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);

		/// <summary>
		/// Takes no arguments. The BSTR result is returned as raw text, with no parsing in this
		/// wrapper.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetUpdateInfoXML();

		/// <summary>
		/// strLCID is a string rather than a numeric locale id, and lQuantity is a by-value int.
		/// Neither is checked here before the call.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetNewsXML([MarshalAs(UnmanagedType.BStr)][In] ref string strLCID, [In] int lQuantity);

		/// <summary>
		/// The enum argument is marshalled as its underlying integer value, and ComAliasName
		/// records that the type library knows this parameter by the ERequestType alias. A C# enum
		/// can hold values it does not name, and such a value reaches the native side as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string RequestService([In][ComAliasName("Interop.DaltaTra.ERequestType")] ERequestType ERequestType);

		/// <summary>
		/// First of the subscription calls. It takes nothing and returns a single BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSubscriptionData();

		/// <summary>
		/// The answer is a double rather than a bool. The wrapper does not convert it, so callers
		/// decide which values they treat as active.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double IsSubscriptionActive();

		/// <summary>
		/// The marshaller converts the BSTR result to a managed string. There is no input.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSubscriptionId();

		/// <summary>
		/// Same zero-argument BSTR shape as GetSubscriptionId.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSubscriptionCurrency();

		/// <summary>
		/// Returns a double day count, unlike the subscription start and end getters below, which
		/// return strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetRemainingSubscriptionDays();

		/// <summary>
		/// Returns the date as a string, unlike GetLicenseStartDate's double, so it needs text
		/// parsing on the managed side.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSubscriptionStartDate();

		/// <summary>
		/// Uses the same string form as GetSubscriptionStartDate.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSubscriptionEndDate();

		/// <summary>
		/// Begins the quantity calls. Totals and availability come back as doubles, while per-entry
		/// data further down comes back as strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetSubscriptionQuantityTotal();

		/// <summary>
		/// Same shape as GetSubscriptionQuantityTotal. No relation between the two values is
		/// checked here.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double GetSubscriptionQuantityAvailable();

		/// <summary>
		/// A per-entry getter keyed by strName, which goes in as an [In] ref BSTR. The end date
		/// comes back as a string.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSubscriptionQuantityEndDate([MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		/// <summary>
		/// First of three keyed predicates (removable, existing, removed). Each takes strName and
		/// returns a double that the caller must interpret.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double IsSubscriptionQuantityRemovable([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		/// <summary>
		/// Same strName key and double result as IsSubscriptionQuantityRemovable.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double IsSubscriptionQuantityExisting([MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		/// <summary>
		/// Last of the three strName predicates, with the same in-only key.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double IsSubscriptionQuantityRemoved([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		/// <summary>
		/// Returns one BSTR and takes no parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSubscriptionQuantityFeatures();

		/// <summary>
		/// Returns one BSTR, whereas RemoveSusbscriptionQuantities below takes its numbers as a
		/// string array. Any conversion between the two forms is left to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSubscriptionQuantityNumbers();

		/// <summary>
		/// Keyed by strNumber rather than strName, like RegisterSubscriptionQuantity and
		/// RemoveSusbscriptionQuantity below.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double ReactivateSubscriptionQuantity([MarshalAs(UnmanagedType.BStr)][In] ref string strNumber);

		/// <summary>
		/// dblCount is passed by reference as a pointer to a double. The result comes back as a
		/// string, not as a number.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetSubscriptionQuantityPrice([In] ref double dblCount);

		/// <summary>
		/// Takes the same ref double argument as GetSubscriptionQuantityPrice. Nothing here checks
		/// for zero, negative or fractional counts.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double AddSubscriptionQuantity([In] ref double dblCount);

		/// <summary>
		/// Decrement counterpart of AddSubscriptionQuantity, taking the same ref double.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double DecrementSubscriptionQuantity([In] ref double dblCount);

		/// <summary>
		/// Takes strNumber and then strName, both [In] ref BSTRs. Swapping them still compiles
		/// because both are strings, so the caller must keep the order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double RegisterSubscriptionQuantity([MarshalAs(UnmanagedType.BStr)][In] ref string strNumber, [MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		/// <summary>
		/// Removes a single number. The plural form below takes a whole array in one call.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double RemoveSusbscriptionQuantity([MarshalAs(UnmanagedType.BStr)][In] ref string strNumber);

		/// <summary>
		/// The managed string[] is marshalled as a one-dimensional SAFEARRAY of BSTRs, so each
		/// element becomes its own BSTR on the native side. Unlike the other string parameters, it
		/// is not passed by ref.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double RemoveSusbscriptionQuantities([In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] strNumbers);

		/// <summary>
		/// Takes no arguments and acts on the subscription state held by the native object.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double CancelSubscription();

		/// <summary>
		/// Counterpart to CancelSubscription with the same zero-argument double shape.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double ActivateSubscription();

		/// <summary>
		/// Extends the RegisterSerial shape with strEmail between the key and the out license. The
		/// key and email go in only, and strLicense receives a fresh string from the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double PreRegisterSerial([MarshalAs(UnmanagedType.BStr)][In] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)][In] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

		/// <summary>
		/// A separate entry from RemoveLicense above, although both take no arguments and return a
		/// double.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double RemoveLicenseFile();

		/// <summary>
		/// Takes four [In] ref BSTRs in a fixed order. All of them are strings, so a misordered
		/// call still compiles and reaches the native side as written.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double UnregisterProduct([MarshalAs(UnmanagedType.BStr)][In] ref string strSetupUpgradeCode, [In][MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [In][MarshalAs(UnmanagedType.BStr)] ref string strUser, [MarshalAs(UnmanagedType.BStr)][In] ref string strEmail);

		/// <summary>
		/// Asks about a single feature name and returns a double. GetCountOfFeatures below counts
		/// without taking a name.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double IsFeatureAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// Takes no name, unlike the per-feature queries above, and returns the count as a double.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern double GetCountOfFeatures();

		/// <summary>
		/// Keyed by strLicenseName. Its result is a double, while GetNamedLicenseInfo returns a
		/// string for the same key.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double IsNamedLicenseAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strLicenseName);

		/// <summary>
		/// A zero-argument count, returned as a double.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern double GetCountOfNamedLicenses();

		/// <summary>
		/// Takes the same key as IsNamedLicenseAvailable but returns BSTR text instead of a double.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetNamedLicenseInfo([MarshalAs(UnmanagedType.BStr)][In] ref string strLicenseName);

		/// <summary>
		/// Takes no arguments and returns BSTR text that this wrapper does not parse.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetAvailableLicenseInfoXML();

		/// <summary>
		/// Returns void, so the call gives the caller no data directly. nTypes is a by-value int
		/// that UploadDriversData and GetDriversUpdateInfoFromHWID also take. This call and the
		/// four after it have no explicit implementation in any interface set here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		public virtual extern void GetLocalDriversInfoAsync([In] int nTypes);

		/// <summary>
		/// Takes the same nTypes argument as GetLocalDriversInfoAsync but returns a BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string UploadDriversData([In] int nTypes);

		/// <summary>
		/// Takes its input as an [In] ref BSTR, which the wrapper forwards without any check, and
		/// returns BSTR text.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetDriversUpdateInfo([In][MarshalAs(UnmanagedType.BStr)] ref string strDriverInfoXML);

		/// <summary>
		/// Takes the same nTypes int as UploadDriversData and returns a BSTR, rather than taking
		/// text input as GetDriversUpdateInfo does.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetDriversUpdateInfoFromHWID([In] int nTypes);

		/// <summary>
		/// Takes one driver string by [In] ref and returns BSTR text.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string GetDriverDownloadURL([In][MarshalAs(UnmanagedType.BStr)] ref string strDriver);

		/// <summary>
		/// First of the IBralaNia3 explicit members. A call through an IBralaNia3 reference lands
		/// here, not on the public GetVersion. Explicit implementations cannot be virtual, so
		/// overriding the public member in a derived class does not change this one.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetVersion();

		/// <summary>
		/// A call through an IBralaNia3 reference lands here, while a BralaNiaClass-typed reference
		/// calls the public member.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern string IBralaNia3.GetBuildVersion();

		/// <summary>
		/// Same in/out split as the public RegisterSerial: the key goes in only and the license
		/// comes out only.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.RegisterSerial([In][MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

		/// <summary>
		/// The IBralaNia3 copy. A failing HRESULT becomes an exception here too, since PreserveSig
		/// is not set.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.GetApplicationState();

		/// <summary>
		/// Returns a double day value, as the public form does.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.GetRemainingRuntimeDays();

		/// <summary>
		/// Uses the double form of the license start, as every set here does.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.GetLicenseStartDate();

		/// <summary>
		/// Pairs with the start date above and uses the same double form.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.GetLicenseEndDate();

		/// <summary>
		/// The marshaller converts the BSTR result and releases it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetLicenseInfoXML();

		/// <summary>
		/// Takes no arguments and returns a double.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.RemoveLicense();

		/// <summary>
		/// Both strings go in only; native edits are not copied back.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.GetFeatureInfo([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strInfoType);

		/// <summary>
		/// Takes the feature name and the UID, in that order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.RegisterFeatureUID([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

		/// <summary>
		/// Takes its arguments in the same order as RegisterFeatureUID.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.IsFeatureUIDRegistered([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureUID);

		/// <summary>
		/// Takes one in-only name and returns a double.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.GetNamedFeaturesTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// Same signature as GetNamedFeaturesTotal above.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.GetNamedFeaturesAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// Two [In] ref BSTRs go in and one BSTR comes out.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetNamedFeatureValues([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strValueTag);

		/// <summary>
		/// Start of this set's copy of the Count group.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.GetFeatureCountTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// No bound against the total is checked here.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.GetFeatureCountAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// lCounts is passed by value and forwarded as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.DecrementFeatureCount([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In] int lCounts);

		/// <summary>
		/// Start of this set's copy of the Runs group.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.GetFeatureRunsTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.GetFeatureRunsAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// The Used getter exists only in the Runs group.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.GetFeatureRunsUsed([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// lRuns is passed by value and forwarded as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.DecrementFeatureRuns([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In] int lRuns);

		/// <summary>
		/// Takes no arguments and returns raw BSTR text.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetUpdateInfoXML();

		/// <summary>
		/// strLCID stays a string here too, and lQuantity is a by-value int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetNewsXML([In][MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);

		/// <summary>
		/// The enum is passed as its underlying integer.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.RequestService([In][ComAliasName("Interop.DaltaTra.ERequestType")] ERequestType ERequestType);

		/// <summary>
		/// Start of the subscription calls in the IBralaNia3 set.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetSubscriptionData();

		/// <summary>
		/// Returns a double, not a bool.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.IsSubscriptionActive();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetSubscriptionId();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetSubscriptionCurrency();

		/// <summary>
		/// Returns the days as a double, while the dates around it are strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.GetRemainingSubscriptionDays();

		/// <summary>
		/// Returns the date as a string, not as a double.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetSubscriptionStartDate();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetSubscriptionEndDate();

		/// <summary>
		/// Quantity totals come back as doubles.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.GetSubscriptionQuantityTotal();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.GetSubscriptionQuantityAvailable();

		/// <summary>
		/// Keyed by strName, with a string result.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetSubscriptionQuantityEndDate([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		/// <summary>
		/// First of the three strName predicates in this set.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.IsSubscriptionQuantityRemovable([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.IsSubscriptionQuantityExisting([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.IsSubscriptionQuantityRemoved([MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetSubscriptionQuantityFeatures();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetSubscriptionQuantityNumbers();

		/// <summary>
		/// Keyed by strNumber.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.ReactivateSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

		/// <summary>
		/// Takes a ref double and returns a string.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetSubscriptionQuantityPrice([In] ref double dblCount);

		/// <summary>
		/// Takes the same ref double as the price query.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.AddSubscriptionQuantity([In] ref double dblCount);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.DecrementSubscriptionQuantity([In] ref double dblCount);

		/// <summary>
		/// Takes the number first and the name second.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.RegisterSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber, [MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.RemoveSusbscriptionQuantity([MarshalAs(UnmanagedType.BStr)][In] ref string strNumber);

		/// <summary>
		/// The array is marshalled as a SAFEARRAY of BSTRs, as in the public form.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.RemoveSusbscriptionQuantities([In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] strNumbers);

		/// <summary>
		/// Takes no arguments and returns a double.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.CancelSubscription();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.ActivateSubscription();

		/// <summary>
		/// The key and email go in only, and the license comes out as a new string.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.PreRegisterSerial([MarshalAs(UnmanagedType.BStr)][In] ref string strSerialKey, [In][MarshalAs(UnmanagedType.BStr)] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

		/// <summary>
		/// Separate from RemoveLicense, with the same shape.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.RemoveLicenseFile();

		/// <summary>
		/// Takes four strings in a fixed order, all in only.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.UnregisterProduct([MarshalAs(UnmanagedType.BStr)][In] ref string strSetupUpgradeCode, [MarshalAs(UnmanagedType.BStr)][In] ref string strHardwareID, [MarshalAs(UnmanagedType.BStr)][In] ref string strUser, [MarshalAs(UnmanagedType.BStr)][In] ref string strEmail);

		/// <summary>
		/// Takes a single feature name and returns a double.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.IsFeatureAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// Takes no arguments and returns a double count.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia3.GetCountOfFeatures();

		/// <summary>
		/// Keyed by strLicenseName, with a double result.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.IsNamedLicenseAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strLicenseName);

		/// <summary>
		/// Takes no arguments and returns a double count.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia3.GetCountOfNamedLicenses();

		/// <summary>
		/// Takes the same key as IsNamedLicenseAvailable and returns a string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetNamedLicenseInfo([MarshalAs(UnmanagedType.BStr)][In] ref string strLicenseName);

		/// <summary>
		/// This is the last IBralaNia3 member. Its member list includes feature and named-licence
		/// queries that IBralaNia2 does not have, so those calls exist only from IBralaNia3 onward.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia3.GetAvailableLicenseInfoXML();

		/// <summary>
		/// The IBralaNia2 set stops at UnregisterProduct. A caller holding only IBralaNia2 cannot
		/// reach IsFeatureAvailable or the named-licence calls.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern string IBralaNia2.GetVersion();

		/// <summary>
		/// A call through an IBralaNia2 reference lands here. The IBralaNia3 and public callers
		/// reach their own copies of the same call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetBuildVersion();

		/// <summary>
		/// The key goes in only and the license comes out only, matching the other sets.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.RegisterSerial([MarshalAs(UnmanagedType.BStr)][In] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

		/// <summary>
		/// Returns a raw double, with no check in this wrapper.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.GetApplicationState();

		/// <summary>
		/// Returns a double that may be fractional.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.GetRemainingRuntimeDays();

		/// <summary>
		/// Returns the license start in double form.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.GetLicenseStartDate();

		/// <summary>
		/// Returns the license end in double form.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.GetLicenseEndDate();

		/// <summary>
		/// Returns BSTR text, converted and released by the marshaller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetLicenseInfoXML();

		/// <summary>
		/// Takes no arguments.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.RemoveLicense();

		/// <summary>
		/// Both strings go in only.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.GetFeatureInfo([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strInfoType);

		/// <summary>
		/// Takes the name and the UID, in that order.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.RegisterFeatureUID([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureUID);

		/// <summary>
		/// Takes the same argument order as RegisterFeatureUID.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.IsFeatureUIDRegistered([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

		/// <summary>
		/// Takes one in-only name and returns a double.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.GetNamedFeaturesTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.GetNamedFeaturesAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// Two strings go in and one BSTR comes out.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetNamedFeatureValues([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strValueTag);

		/// <summary>
		/// This set's copy of the Count group.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.GetFeatureCountTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.GetFeatureCountAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// lCounts is passed by value and forwarded as is.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.DecrementFeatureCount([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);

		/// <summary>
		/// This set's copy of the Runs group.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.GetFeatureRunsTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.GetFeatureRunsAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.GetFeatureRunsUsed([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// lRuns is passed by value and forwarded as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.DecrementFeatureRuns([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In] int lRuns);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetUpdateInfoXML();

		/// <summary>
		/// Takes a string locale argument and a by-value int.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetNewsXML([In][MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);

		/// <summary>
		/// The enum is passed as its underlying integer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.RequestService([In][ComAliasName("Interop.DaltaTra.ERequestType")] ERequestType ERequestType);

		/// <summary>
		/// Start of the subscription calls in the IBralaNia2 set.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetSubscriptionData();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.IsSubscriptionActive();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetSubscriptionId();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetSubscriptionCurrency();

		/// <summary>
		/// Returns days as a double, while the neighbouring dates are strings.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.GetRemainingSubscriptionDays();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetSubscriptionStartDate();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetSubscriptionEndDate();

		/// <summary>
		/// Quantity totals come back as doubles.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.GetSubscriptionQuantityTotal();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.GetSubscriptionQuantityAvailable();

		/// <summary>
		/// Keyed by strName, with a string result.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetSubscriptionQuantityEndDate([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.IsSubscriptionQuantityRemovable([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.IsSubscriptionQuantityExisting([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.IsSubscriptionQuantityRemoved([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetSubscriptionQuantityFeatures();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetSubscriptionQuantityNumbers();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.ReactivateSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

		/// <summary>
		/// Takes a ref double and returns a string.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia2.GetSubscriptionQuantityPrice([In] ref double dblCount);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.AddSubscriptionQuantity([In] ref double dblCount);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.DecrementSubscriptionQuantity([In] ref double dblCount);

		/// <summary>
		/// Takes the number first and the name second.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.RegisterSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber, [MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.RemoveSusbscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

		/// <summary>
		/// The array is marshalled as a SAFEARRAY of BSTRs.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.RemoveSusbscriptionQuantities([In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] strNumbers);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.CancelSubscription();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.ActivateSubscription();

		/// <summary>
		/// The key and email go in only, and the license comes out as a new string.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.PreRegisterSerial([In][MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In][MarshalAs(UnmanagedType.BStr)] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia2.RemoveLicenseFile();

		/// <summary>
		/// The last IBralaNia2 member. Its four strings go in only, in a fixed order.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia2.UnregisterProduct([In][MarshalAs(UnmanagedType.BStr)] ref string strSetupUpgradeCode, [MarshalAs(UnmanagedType.BStr)][In] ref string strHardwareID, [MarshalAs(UnmanagedType.BStr)][In] ref string strUser, [In][MarshalAs(UnmanagedType.BStr)] ref string strEmail);

		/// <summary>
		/// IBralaNia is the oldest set and ends at ActivateSubscription. It has no
		/// PreRegisterSerial, RemoveLicenseFile or UnregisterProduct.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern string IBralaNia.GetVersion();

		/// <summary>
		/// A call through an IBralaNia reference lands here; the other sets have their own copies.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern string IBralaNia.GetBuildVersion();

		/// <summary>
		/// The key goes in only and the license comes out only.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.RegisterSerial([MarshalAs(UnmanagedType.BStr)][In] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

		/// <summary>
		/// Returns a raw double.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.GetApplicationState();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.GetRemainingRuntimeDays();

		/// <summary>
		/// Returns the license start in double form.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.GetLicenseStartDate();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.GetLicenseEndDate();

		/// <summary>
		/// Returns BSTR text, converted and released by the marshaller.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetLicenseInfoXML();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.RemoveLicense();

		/// <summary>
		/// Both strings go in only.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.GetFeatureInfo([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strInfoType);

		/// <summary>
		/// Takes the name and the UID, in that order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.RegisterFeatureUID([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureUID);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.IsFeatureUIDRegistered([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureUID);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.GetNamedFeaturesTotal([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.GetNamedFeaturesAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// Two strings go in and one BSTR comes out.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetNamedFeatureValues([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In][MarshalAs(UnmanagedType.BStr)] ref string strValueTag);

		/// <summary>
		/// This set's copy of the Count group.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.GetFeatureCountTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.GetFeatureCountAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// lCounts is passed by value and forwarded as is.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.DecrementFeatureCount([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);

		/// <summary>
		/// This set's copy of the Runs group.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.GetFeatureRunsTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.GetFeatureRunsAvailable([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.GetFeatureRunsUsed([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

		/// <summary>
		/// lRuns is passed by value and forwarded as is.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.DecrementFeatureRuns([In][MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetUpdateInfoXML();

		/// <summary>
		/// Takes a string locale argument and a by-value int.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetNewsXML([In][MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);

		/// <summary>
		/// The enum is passed as its underlying integer.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.RequestService([In][ComAliasName("Interop.DaltaTra.ERequestType")] ERequestType ERequestType);

		/// <summary>
		/// Start of the subscription calls in the IBralaNia set.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetSubscriptionData();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.IsSubscriptionActive();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetSubscriptionId();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetSubscriptionCurrency();

		/// <summary>
		/// Returns days as a double, while the neighbouring dates are strings.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.GetRemainingSubscriptionDays();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetSubscriptionStartDate();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetSubscriptionEndDate();

		/// <summary>
		/// Quantity totals come back as doubles.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.GetSubscriptionQuantityTotal();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.GetSubscriptionQuantityAvailable();

		/// <summary>
		/// Keyed by strName, with a string result.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetSubscriptionQuantityEndDate([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.IsSubscriptionQuantityRemovable([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.IsSubscriptionQuantityExisting([In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.IsSubscriptionQuantityRemoved([MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetSubscriptionQuantityFeatures();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetSubscriptionQuantityNumbers();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.ReactivateSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber);

		/// <summary>
		/// Takes a ref double and returns a string.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IBralaNia.GetSubscriptionQuantityPrice([In] ref double dblCount);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.AddSubscriptionQuantity([In] ref double dblCount);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.DecrementSubscriptionQuantity([In] ref double dblCount);

		/// <summary>
		/// Takes the number first and the name second.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.RegisterSubscriptionQuantity([In][MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In][MarshalAs(UnmanagedType.BStr)] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.RemoveSusbscriptionQuantity([MarshalAs(UnmanagedType.BStr)][In] ref string strNumber);

		/// <summary>
		/// The array is marshalled as a SAFEARRAY of BSTRs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		extern double IBralaNia.RemoveSusbscriptionQuantities([In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] string[] strNumbers);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.CancelSubscription();

		/// <summary>
		/// Takes no arguments and returns a double, as in every set here.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern double IBralaNia.ActivateSubscription();
	}
}
