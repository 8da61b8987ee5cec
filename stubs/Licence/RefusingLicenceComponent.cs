// Stand-in for the native licence component (coclass BralaNia of 002_InteropDaltaTra), which is
// outside code and not registered here. LibraryHandle hands it to RegSys4 only where COM cannot
// create the real component. It ALWAYS REFUSES: every numeric answer is 0 (RegSys4 decodes that as
// UNREGISTERED, false, 0 days, no dates), RegisterSerial and PreRegisterSerial give an empty
// licence, every string query throws the COMException of an absent component, and no event fires.
// It keeps no state, so no key, date or setting changes an answer.
using System.Runtime.InteropServices;
using Interop.DaltaTra;

namespace Stubs.Licence
{
    /// <summary>
    /// Gives BralaNia fixed answers without keeping any state. Absent is typed as returning string
    /// only so that the string members can use it as an expression body, and it always throws
    /// instead of returning. GetLocalDriversInfoAsync returns at once without starting anything.
    /// </summary>
    public sealed class RefusingLicenceComponent : BralaNia
    {
        /// <summary>REGDB_E_CLASSNOTREG, the error COM gives for a component that is not there.</summary>
        private const int ClassNotRegistered = unchecked((int)0x80040154);

        private static string Absent() { throw new COMException("Class not registered", ClassNotRegistered); }

        public string GetVersion() => Absent();
        public string GetBuildVersion() => Absent();
        public double RegisterSerial(ref string strSerialKey, out string strLicense) { strLicense = string.Empty; return 0; }
        public double PreRegisterSerial(ref string strSerialKey, ref string strEmail, out string strLicense) { strLicense = string.Empty; return 0; }
        public double GetApplicationState() => 0;
        public double GetRemainingRuntimeDays() => 0;
        public double GetLicenseStartDate() => 0;
        public double GetLicenseEndDate() => 0;
        public string GetLicenseInfoXML() => Absent();
        public double RemoveLicense() => 0;
        public double RemoveLicenseFile() => 0;
        public double GetFeatureInfo(ref string strFeatureName, ref string strInfoType) => 0;
        public double RegisterFeatureUID(ref string strFeatureName, ref string strFeatureUID) => 0;
        public double IsFeatureUIDRegistered(ref string strFeatureName, ref string strFeatureUID) => 0;
        public double GetNamedFeaturesTotal(ref string strFeatureName) => 0;
        public double GetNamedFeaturesAvailable(ref string strFeatureName) => 0;
        public string GetNamedFeatureValues(ref string strFeatureName, ref string strValueTag) => Absent();
        public double GetFeatureCountTotal(ref string strFeatureName) => 0;
        public double GetFeatureCountAvailable(ref string strFeatureName) => 0;
        public double DecrementFeatureCount(ref string strFeatureName, int lCounts) => 0;
        public double GetFeatureRunsTotal(ref string strFeatureName) => 0;
        public double GetFeatureRunsAvailable(ref string strFeatureName) => 0;
        public double GetFeatureRunsUsed(ref string strFeatureName) => 0;
        public double DecrementFeatureRuns(ref string strFeatureName, int lRuns) => 0;
        public string GetUpdateInfoXML() => Absent();
        public string GetNewsXML(ref string strLCID, int lQuantity) => Absent();
        public string RequestService(ERequestType ERequestType) => Absent();
        public string GetSubscriptionData() => Absent();
        public double IsSubscriptionActive() => 0;
        public string GetSubscriptionId() => Absent();
        public string GetSubscriptionCurrency() => Absent();
        public double GetRemainingSubscriptionDays() => 0;
        public string GetSubscriptionStartDate() => Absent();
        public string GetSubscriptionEndDate() => Absent();
        public double GetSubscriptionQuantityTotal() => 0;
        public double GetSubscriptionQuantityAvailable() => 0;
        public string GetSubscriptionQuantityEndDate(ref string strName) => Absent();
        public double IsSubscriptionQuantityRemovable(ref string strName) => 0;
        public double IsSubscriptionQuantityExisting(ref string strName) => 0;
        public double IsSubscriptionQuantityRemoved(ref string strName) => 0;
        public string GetSubscriptionQuantityFeatures() => Absent();
        public string GetSubscriptionQuantityNumbers() => Absent();
        public double ReactivateSubscriptionQuantity(ref string strNumber) => 0;
        public string GetSubscriptionQuantityPrice(ref double dblCount) => Absent();
        public double AddSubscriptionQuantity(ref double dblCount) => 0;
        public double DecrementSubscriptionQuantity(ref double dblCount) => 0;
        public double RegisterSubscriptionQuantity(ref string strNumber, ref string strName) => 0;
        public double RemoveSusbscriptionQuantity(ref string strNumber) => 0;
        public double RemoveSusbscriptionQuantities(string[] strNumbers) => 0;
        public double CancelSubscription() => 0;
        public double ActivateSubscription() => 0;
        public double UnregisterProduct(ref string strSetupUpgradeCode, ref string strHardwareID, ref string strUser, ref string strEmail) => 0;
        public double IsFeatureAvailable(ref string strFeatureName) => 0;
        public double GetCountOfFeatures() => 0;
        public double IsNamedLicenseAvailable(ref string strLicenseName) => 0;
        public double GetCountOfNamedLicenses() => 0;
        public string GetNamedLicenseInfo(ref string strLicenseName) => Absent();
        public string GetAvailableLicenseInfoXML() => Absent();
        public void GetLocalDriversInfoAsync(int nTypes) { }
        public string UploadDriversData(int nTypes) => Absent();
        public string GetDriversUpdateInfo(ref string strDriverInfoXML) => Absent();
        public string GetDriversUpdateInfoFromHWID(int nTypes) => Absent();
        public string GetDriverDownloadURL(ref string strDriver) => Absent();

        // No driver search runs, so no event is ever raised; handlers are not even kept.
        public event _IEMRegSysEvents_OnDriverSearchStartEventHandler OnDriverSearchStart { add { } remove { } }
        public event _IEMRegSysEvents_OnDriverSearchDeviceInfoEventHandler OnDriverSearchDeviceInfo { add { } remove { } }
        public event _IEMRegSysEvents_OnDriverSearchDeviceProgressEventHandler OnDriverSearchDeviceProgress { add { } remove { } }
        public event _IEMRegSysEvents_OnDriverSearchErrorEventHandler OnDriverSearchError { add { } remove { } }
        public event _IEMRegSysEvents_OnDriverSearchStopEventHandler OnDriverSearchStop { add { } remove { } }
        public event _IEMRegSysEvents_OnDriverSearchCancelEventHandler OnDriverSearchCancel { add { } remove { } }
    }
}
