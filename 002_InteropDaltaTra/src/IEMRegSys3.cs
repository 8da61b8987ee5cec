/*
 * Declares a managed view of a native COM object that handles licensing, feature metering and
 * subscriptions, so that .NET code can call it through the runtime's COM interop. Each call goes
 * through an IUnknown vtable slot, taken in the order the methods are declared. Every string
 * argument or result crosses the boundary as a BSTR that the marshaler creates and releases. No
 * method sets PreserveSig, so a failing HRESULT from the native side is thrown as a managed
 * exception, and the declared return type is the method's retval. The interface holds no state of
 * its own; any state lives in the native object behind it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Interop.DaltaTra
{
	/// <summary>
	/// The Guid is the interface ID used when the runtime calls QueryInterface, so it must match
	/// the native IID exactly. InterfaceIsIUnknown means calls are early-bound through the vtable
	/// only, with no IDispatch late binding. FOleAutomation restricts members to
	/// Automation-compatible types, which is why every parameter and result here is a BSTR, double,
	/// int, enum or SAFEARRAY.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation)]
	[Guid("4ADF112E-7CAE-4AF4-AFFE-D77B50F88703")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IEMRegSys3 : IEMRegSys2
	{
		/// <summary>
		/// Every member carries FRestricted and FHidden, which hide it from type-library browsers
		/// and block it from Automation macro languages, while managed callers can still call it.
		/// InternalCall with no body means the runtime supplies the stub that forwards the call to
		/// the native slot. The returned BSTR is copied into a managed string and then freed by the
		/// marshaler.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetVersion();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetBuildVersion();

		/// <summary>
		/// [In] on a ref string passes a pointer to a BSTR but never copies a changed value back,
		/// so strSerialKey is the same after the call. strLicense is an out BSTR that the native
		/// side allocates; the marshaler converts it and frees it. The double result is the native
		/// retval, and its codes are not defined here.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double RegisterSerial([MarshalAs(UnmanagedType.BStr)][In] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetApplicationState();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double GetRemainingRuntimeDays();

		/// <summary>
		/// The license start and end dates come back as double, while the subscription date getters
		/// further down return strings, so callers must read the two families in different ways.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetLicenseStartDate();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double GetLicenseEndDate();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetLicenseInfoXML();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double RemoveLicense();

		/// <summary>
		/// Both strings are input-only even though they are declared ref, so nothing the native
		/// side writes into them reaches the caller. The same pattern holds for every [In] ref
		/// string parameter below.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetFeatureInfo([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strInfoType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double RegisterFeatureUID([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureUID);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double IsFeatureUIDRegistered([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureUID);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetNamedFeaturesTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetNamedFeaturesAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetNamedFeatureValues([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [MarshalAs(UnmanagedType.BStr)][In] ref string strValueTag);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetFeatureCountTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetFeatureCountAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// lCounts is a 32-bit Automation long passed by value. A managed long count has to be
		/// narrowed by the caller first, and anything above int.MaxValue cannot be expressed.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double DecrementFeatureCount([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In] int lCounts);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetFeatureRunsTotal([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double GetFeatureRunsAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// Total, available and used runs are separate native calls. Reading them one after another
		/// gives no snapshot if the counts change between calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double GetFeatureRunsUsed([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		/// <summary>
		/// lRuns is passed by value as a 32-bit int, like lCounts in DecrementFeatureCount. The
		/// double result is the native retval, and a failing HRESULT is thrown rather than
		/// returned.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double DecrementFeatureRuns([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName, [In] int lRuns);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetUpdateInfoXML();

		/// <summary>
		/// strLCID is passed as a string rather than a numeric locale ID, and lQuantity is passed
		/// by value as an int.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetNewsXML([MarshalAs(UnmanagedType.BStr)][In] ref string strLCID, [In] int lQuantity);

		/// <summary>
		/// The enum crosses the boundary as its underlying integer. ComAliasName only records the
		/// type-library alias, so that tools can map the value back to ERequestType.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string RequestService([In] [ComAliasName("Interop.DaltaTra.ERequestType")] ERequestType ERequestType);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSubscriptionData();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double IsSubscriptionActive();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSubscriptionId();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSubscriptionCurrency();

		/// <summary>
		/// This returns a double day count, unlike GetSubscriptionStartDate and
		/// GetSubscriptionEndDate, which return strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double GetRemainingSubscriptionDays();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSubscriptionStartDate();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetSubscriptionEndDate();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double GetSubscriptionQuantityTotal();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetSubscriptionQuantityAvailable();

		/// <summary>
		/// strName is input-only. The quantity queries from here to IsSubscriptionQuantityRemoved
		/// take the same single string argument, each through its own vtable slot.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetSubscriptionQuantityEndDate([MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double IsSubscriptionQuantityRemovable([MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double IsSubscriptionQuantityExisting([MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double IsSubscriptionQuantityRemoved([MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSubscriptionQuantityFeatures();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		string GetSubscriptionQuantityNumbers();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double ReactivateSubscriptionQuantity([MarshalAs(UnmanagedType.BStr)][In] ref string strNumber);

		/// <summary>
		/// dblCount is passed by reference with [In], so native code gets a pointer to a double,
		/// and any change it makes is not seen by the caller. AddSubscriptionQuantity and
		/// DecrementSubscriptionQuantity below pass their count the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSubscriptionQuantityPrice([In] ref double dblCount);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double AddSubscriptionQuantity([In] ref double dblCount);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double DecrementSubscriptionQuantity([In] ref double dblCount);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double RegisterSubscriptionQuantity([MarshalAs(UnmanagedType.BStr)][In] ref string strNumber, [MarshalAs(UnmanagedType.BStr)][In] ref string strName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double RemoveSusbscriptionQuantity([MarshalAs(UnmanagedType.BStr)][In] ref string strNumber);

		/// <summary>
		/// The managed array is marshaled as a SAFEARRAY of VT_BSTR elements, built for the call
		/// and released afterwards. Because it is [In], edits the native side makes to the elements
		/// are not copied back.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double RemoveSusbscriptionQuantities([MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] [In] string[] strNumbers);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double CancelSubscription();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double ActivateSubscription();

		/// <summary>
		/// Takes an e-mail string in addition to the serial key; both are input-only, and
		/// strLicense is the only string that comes back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double PreRegisterSerial([MarshalAs(UnmanagedType.BStr)][In] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)][In] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double RemoveLicenseFile();

		/// <summary>
		/// Four input-only BSTR arguments, passed in the order declared here. Swapping them at a
		/// call site still compiles but sends the wrong values to the native side.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		double UnregisterProduct([MarshalAs(UnmanagedType.BStr)][In] ref string strSetupUpgradeCode, [In] [MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [MarshalAs(UnmanagedType.BStr)][In] ref string strUser, [MarshalAs(UnmanagedType.BStr)][In] ref string strEmail);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double IsFeatureAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strFeatureName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetCountOfFeatures();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double IsNamedLicenseAvailable([MarshalAs(UnmanagedType.BStr)][In] ref string strLicenseName);

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		double GetCountOfNamedLicenses();

		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetNamedLicenseInfo([MarshalAs(UnmanagedType.BStr)][In] ref string strLicenseName);

		/// <summary>
		/// This is the last declared slot. Appending new members after it keeps the earlier slot
		/// positions, while inserting a member anywhere above it shifts every later call onto the
		/// wrong native method.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAvailableLicenseInfoXML();
	}
}
