using System;
using Interop.DaltaTra;

namespace Ralbevel.ClassFactory2
{
    /// <summary>
    /// Creates the registered licence component by its ProgID, its class GUID or the interop coclass and passes on its
    /// driver-search events. Where COM cannot create it (not registered, or no COM at all), the
    /// refusing stand-in of stubs/ takes its place.
    /// </summary>
    public class LibraryHandle
    {
        public LibraryHandle(string progId, Guid clsid)
        {
            // RegSys4's names first, then the coclass of the interop assembly.
            foreach (Func<Type> type in new Func<Type>[] { () => Type.GetTypeFromProgID(progId, false), () => Type.GetTypeFromCLSID(clsid, false), () => typeof(BralaNiaClass) })
            {
                try
                {
                    COINstance = Activator.CreateInstance(type()) as BralaNia;
                }
                catch (Exception)
                {
                }
                if (COINstance != null)
                {
                    break;
                }
            }
            if (COINstance == null)
            {
                COINstance = new Stubs.Licence.RefusingLicenceComponent();
            }
        }

        public object COINstance { get; private set; }

        public object ObjectId { get; set; }

        private _IEMRegSysEvents_Event Events { get { return (_IEMRegSysEvents_Event)COINstance; } }

        public event _IEMRegSysEvents_OnDriverSearchStartEventHandler OnStartEvent { add { Events.OnDriverSearchStart += value; } remove { Events.OnDriverSearchStart -= value; } }
        public event _IEMRegSysEvents_OnDriverSearchStopEventHandler OnStopEvent { add { Events.OnDriverSearchStop += value; } remove { Events.OnDriverSearchStop -= value; } }
        public event _IEMRegSysEvents_OnDriverSearchErrorEventHandler OnErrorEvent { add { Events.OnDriverSearchError += value; } remove { Events.OnDriverSearchError -= value; } }
        public event _IEMRegSysEvents_OnDriverSearchDeviceProgressEventHandler OnProgressEvent { add { Events.OnDriverSearchDeviceProgress += value; } remove { Events.OnDriverSearchDeviceProgress -= value; } }
        public event _IEMRegSysEvents_OnDriverSearchDeviceInfoEventHandler OnDeviceInfoEvent { add { Events.OnDriverSearchDeviceInfo += value; } remove { Events.OnDriverSearchDeviceInfo -= value; } }
    }
}
