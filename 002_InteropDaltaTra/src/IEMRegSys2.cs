/*
 * Declares the managed view of an unmanaged COM interface that extends IEMRegSys. On top of the
 * base serial and license calls, it adds calls for features, counters, runs, subscriptions, news
 * and requests. Calls go straight through the object's vtable, so the order of the declarations
 * here, starting with the redeclared base members, must match the unmanaged interface slot for
 * slot. Strings cross as BSTRs, every non-array string input is passed by reference but marshaled
 * inward only, and every non-string result comes back as a double. A failing HRESULT from the
 * object surfaces as an exception rather than as a return value.
 */
namespace Interop.DaltaTra
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The GUID is the interface ID the runtime asks for through QueryInterface when a COM object
    /// is cast to this type. With an IUnknown-only layout there is no IDispatch, so calls bind by
    /// vtable slot and never by name. The TypeLibType flags are type library metadata and don't
    /// change how managed calls are dispatched.
    /// </summary>
    [Guid("4ADF112E-7CAE-4AF4-AFFE-D77B50F88702")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    [TypeLibType((TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation))]
    public interface IEMRegSys2 : IEMRegSys
    {
        /// <summary>
        /// The members marked new repeat IEMRegSys so they fill the first slots of this interface's
        /// vtable. The runtime lays out slots only from the members declared on this interface, so
        /// dropping or reordering them would shift every later call onto the wrong native function.
        /// The returned BSTR is converted to a managed string and freed by the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetVersion();
        
        /// <summary>
        /// Same shape as GetVersion, with no arguments and a BSTR result; its position in the list,
        /// not its name, decides which native function runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetBuildVersion();
        
        /// <summary>
        /// The serial key goes in by pointer, but [In] stops any change the native side makes from
        /// being copied back, so the caller's strSerialKey keeps its value. strLicense is filled
        /// from a BSTR the native side allocates, and the caller gives it no starting value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        new double RegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        
        /// <summary>
        /// Natively this call still returns an HRESULT, and the double is the hidden retval. A
        /// failing HRESULT throws COMException instead of yielding a number, which holds for every
        /// member here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        new double GetApplicationState();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        new double GetRemainingRuntimeDays();
        
        /// <summary>
        /// GetLicenseStartDate and GetLicenseEndDate return a plain double, not a DateTime; no date
        /// conversion happens at this boundary, so any conversion is up to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        new double GetLicenseStartDate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        new double GetLicenseEndDate();

        /// <summary>
        /// The XML arrives as a single BSTR turned into a string; nothing is parsed or validated at
        /// this boundary.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetLicenseInfoXML();

        /// <summary>
        /// Last of the redeclared base members; every member after it is new to this interface, and
        /// its slot follows the base slots in declaration order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        new double RemoveLicense();

        /// <summary>
        /// Both strings are ref parameters, so callers must pass variables, not literals or
        /// expressions, and with [In] those variables come back unchanged. This holds for every ref
        /// string input below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureInfo([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strInfoType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RegisterFeatureUID([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);

        /// <summary>
        /// Takes the same pair of inputs as RegisterFeatureUID and returns a double rather than a
        /// bool; the caller interprets the number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double IsFeatureUIDRegistered([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureUID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetNamedFeaturesTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetNamedFeaturesAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        /// <summary>
        /// Two inputs by reference and a BSTR result; the string returned is converted and its
        /// native buffer freed by the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNamedFeatureValues([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] [MarshalAs(UnmanagedType.BStr)] ref string strValueTag);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureCountTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureCountAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        /// <summary>
        /// lCounts is a 32-bit int passed by value, matching a native 32-bit long, so counts beyond
        /// int range cannot be expressed from managed code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double DecrementFeatureCount([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lCounts);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureRunsTotal([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureRunsAvailable([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetFeatureRunsUsed([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName);

        /// <summary>
        /// Same shape as DecrementFeatureCount: the feature name goes by reference, and lRuns goes
        /// by value as a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double DecrementFeatureRuns([In] [MarshalAs(UnmanagedType.BStr)] ref string strFeatureName, [In] int lRuns);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateInfoXML();

        /// <summary>
        /// strLCID is passed as a string, not as a numeric locale ID, and lQuantity is a 32-bit int
        /// by value; the result is one XML string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewsXML([In] [MarshalAs(UnmanagedType.BStr)] ref string strLCID, [In] int lQuantity);

        /// <summary>
        /// The enum crosses by value as its underlying integer. ComAliasName only records the type
        /// library alias and doesn't change marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RequestService([In] [ComAliasName("Interop.DaltaTra.ERequestType")] ERequestType ERequestType);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionData();

        /// <summary>
        /// This and the other Is... calls below return a double, not a bool, and the marshaler
        /// doesn't map the value to a Boolean, so callers compare the number themselves.
        /// </summary>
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

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetRemainingSubscriptionDays();

        /// <summary>
        /// Subscription start and end dates come back as strings, while the license dates above
        /// come back as doubles, so the two kinds cannot share handling without converting one of
        /// them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionStartDate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionEndDate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetSubscriptionQuantityTotal();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double GetSubscriptionQuantityAvailable();

        /// <summary>
        /// strName goes in by reference and is not copied back; the same name input is used by the
        /// three Is...Quantity calls that follow.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityEndDate([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double IsSubscriptionQuantityRemovable([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double IsSubscriptionQuantityExisting([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double IsSubscriptionQuantityRemoved([In] [MarshalAs(UnmanagedType.BStr)] ref string strName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityFeatures();

        /// <summary>
        /// Returns one BSTR; any list inside it is not split here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityNumbers();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double ReactivateSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);

        /// <summary>
        /// dblCount is passed as a pointer to a double, so callers need a variable, and [In] keeps
        /// native changes from being copied back. AddSubscriptionQuantity and
        /// DecrementSubscriptionQuantity take their count the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSubscriptionQuantityPrice([In] ref double dblCount);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double AddSubscriptionQuantity([In] ref double dblCount);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double DecrementSubscriptionQuantity([In] ref double dblCount);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RegisterSubscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber, [In] [MarshalAs(UnmanagedType.BStr)] ref string strName);

        /// <summary>
        /// Takes a single number by reference; RemoveSusbscriptionQuantities below takes many at
        /// once as an array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RemoveSusbscriptionQuantity([In] [MarshalAs(UnmanagedType.BStr)] ref string strNumber);

        /// <summary>
        /// The array is marshaled as a SAFEARRAY of BSTRs, inward only; each element is converted
        /// to a BSTR, and nothing is copied back into the managed array after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RemoveSusbscriptionQuantities([In] [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_BSTR)] string[] strNumbers);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double CancelSubscription();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double ActivateSubscription();

        /// <summary>
        /// Follows the RegisterSerial pattern with one more input: key and email go in by
        /// reference, and strLicense is written from a BSTR the native side allocates.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double PreRegisterSerial([In] [MarshalAs(UnmanagedType.BStr)] ref string strSerialKey, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail, [MarshalAs(UnmanagedType.BStr)] out string strLicense);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double RemoveLicenseFile();

        /// <summary>
        /// Four string inputs are passed by reference in this fixed order. Because all four share
        /// one type, swapped arguments at a call site still compile, so argument order needs care.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        double UnregisterProduct([In] [MarshalAs(UnmanagedType.BStr)] ref string strSetupUpgradeCode, [In] [MarshalAs(UnmanagedType.BStr)] ref string strHardwareID, [In] [MarshalAs(UnmanagedType.BStr)] ref string strUser, [In] [MarshalAs(UnmanagedType.BStr)] ref string strEmail);
    }
}
