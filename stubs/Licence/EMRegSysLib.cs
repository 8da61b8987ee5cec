// Minimal interop declaration of the older native licence component that RegSys.cs (the old
// licence model) was built against. That component is outside code, and its identifiers were not
// shipped: the GUIDs below name nothing, so creating it always fails here and RegSys reports
// MissingComponentException, as its code does for a missing component. Only the members RegSys
// calls are declared.
using System.Runtime.InteropServices;

namespace EMRegSysLib
{
    public enum ERequestType
    {
        RT_SERVICE = 0,
        RT_UPGRADE = 1,
        RT_PLUGIN = 2
    }

    [Guid("00000000-0000-0000-0000-000000000000")]
    public class CoEMRegSysClass
    {
    }

    [ComImport]
    [Guid("00000000-0000-0000-0000-000000000000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEMRegSys7
    {
        double GetProductStateEx([MarshalAs(UnmanagedType.BStr)] ref string strProgramName, int nFreeDemoDays, int nRegisteredDemoDays);
        double GetRemainingUpdateDays([MarshalAs(UnmanagedType.BStr)] ref string strProgramName);
        int GetMaxDemoDays([MarshalAs(UnmanagedType.BStr)] ref string strProgramName, int nFreeDemoDays);
        int GetProductRemainigDemoDays([MarshalAs(UnmanagedType.BStr)] ref string strProgramName, int nFreeDemoDays, int nRegisteredDemoDays);
        double RegisterProduct([MarshalAs(UnmanagedType.BStr)] ref string strSerial, [MarshalAs(UnmanagedType.BStr)] ref string strProgramName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateURL([MarshalAs(UnmanagedType.BStr)] ref string strProgramName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string RequestService([MarshalAs(UnmanagedType.BStr)] ref string strProgramName, ERequestType eRequestType);
        double GetFeatureFlags([MarshalAs(UnmanagedType.BStr)] ref string strProgramName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateInfoXML([MarshalAs(UnmanagedType.BStr)] ref string strVersion, [MarshalAs(UnmanagedType.BStr)] ref string strLanguage);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNewsXML([MarshalAs(UnmanagedType.BStr)] ref string strProgramName, [MarshalAs(UnmanagedType.BStr)] ref string strLCID, int lQuantity);
    }
}
