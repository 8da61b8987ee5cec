// The coclass interface, the event interface and the two event delegates that the type library
// of the licence component declares beside the files of this folder. BralaNiaClass names its
// interfaces IBralaNia*; they are the IEMRegSys* interfaces of this assembly.
global using IBralaNia = Interop.DaltaTra.IEMRegSys;
global using IBralaNia2 = Interop.DaltaTra.IEMRegSys2;
global using IBralaNia3 = Interop.DaltaTra.IEMRegSys3;
global using IBralaNia4 = Interop.DaltaTra.IEMRegSys4;
global using _IBralaNiaEvents_Event = Interop.DaltaTra._IEMRegSysEvents_Event;

namespace Interop.DaltaTra
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// The CoClass attribute lets code write new BralaNia() and get a BralaNiaClass. The interface
	/// joins the licence calls of IEMRegSys4 with the event interface, so one reference serves
	/// both; LibraryHandle relies on this when it casts its instance to _IEMRegSysEvents_Event.
	/// </summary>
	[CoClass(typeof(BralaNiaClass))]
	[Guid("4ADF112E-7CAE-4AF4-AFFE-D77B50F88704")]
	[ComImport]
	public interface BralaNia : IEMRegSys4, _IEMRegSysEvents_Event
	{
	}

	/// <summary>
	/// ComEventInterface ties these .NET events to the COM source interface _IEMRegSysEvents and to
	/// _IEMRegSysEvents_EventProvider, which hooks the handlers onto the component's connection
	/// point.
	/// </summary>
	[ComEventInterface(typeof(_IEMRegSysEvents), typeof(_IEMRegSysEvents_EventProvider))]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ComVisible(false)]
	public interface _IEMRegSysEvents_Event
	{
		/// <summary>
		/// Of these six events, LibraryHandle passes on every one but OnDriverSearchCancel.
		/// </summary>
		event _IEMRegSysEvents_OnDriverSearchStartEventHandler OnDriverSearchStart;
		event _IEMRegSysEvents_OnDriverSearchDeviceInfoEventHandler OnDriverSearchDeviceInfo;
		event _IEMRegSysEvents_OnDriverSearchDeviceProgressEventHandler OnDriverSearchDeviceProgress;
		event _IEMRegSysEvents_OnDriverSearchErrorEventHandler OnDriverSearchError;
		event _IEMRegSysEvents_OnDriverSearchStopEventHandler OnDriverSearchStop;
		event _IEMRegSysEvents_OnDriverSearchCancelEventHandler OnDriverSearchCancel;
	}

	/// <summary>
	/// The device description arrives as a BSTR holding XML and is marshalled to a .NET string; the
	/// index and count are plain 32-bit ints.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEMRegSysEvents_OnDriverSearchDeviceInfoEventHandler([In] int lIndex, [In] int lDeviceCount, [In] [MarshalAs(UnmanagedType.BStr)] string bstrDeviceInfoXML);

	/// <summary>
	/// Carries an index and the XML description only, with no device count as in the device-info
	/// event.
	/// </summary>
	[ComVisible(false)]
	public delegate void _IEMRegSysEvents_OnDriverSearchErrorEventHandler([In] int lIndex, [In] [MarshalAs(UnmanagedType.BStr)] string bstrDeviceInfoXML);

	public partial class BralaNiaClass
	{
		/// <summary>
		/// These extern events have no body in C#; their accessors come from the runtime for the
		/// COM import class, one for each of the six events of _IEMRegSysEvents_Event.
		/// </summary>
		public virtual extern event _IEMRegSysEvents_OnDriverSearchStartEventHandler OnDriverSearchStart;
		public virtual extern event _IEMRegSysEvents_OnDriverSearchDeviceInfoEventHandler OnDriverSearchDeviceInfo;
		public virtual extern event _IEMRegSysEvents_OnDriverSearchDeviceProgressEventHandler OnDriverSearchDeviceProgress;
		public virtual extern event _IEMRegSysEvents_OnDriverSearchErrorEventHandler OnDriverSearchError;
		public virtual extern event _IEMRegSysEvents_OnDriverSearchStopEventHandler OnDriverSearchStop;
		public virtual extern event _IEMRegSysEvents_OnDriverSearchCancelEventHandler OnDriverSearchCancel;
	}

	internal sealed partial class _IEMRegSysEvents_EventProvider
	{
		/// <summary>
		/// Explicit implementations route each interface event to the provider's add_ and remove_
		/// methods. Subscribing through _IEMRegSysEvents_Event therefore registers with the COM
		/// source, and removing must pass the same delegate instance to detach it.
		/// </summary>
		event _IEMRegSysEvents_OnDriverSearchStartEventHandler _IEMRegSysEvents_Event.OnDriverSearchStart { add { this.add_OnDriverSearchStart(value); } remove { this.remove_OnDriverSearchStart(value); } }
		event _IEMRegSysEvents_OnDriverSearchDeviceInfoEventHandler _IEMRegSysEvents_Event.OnDriverSearchDeviceInfo { add { this.add_OnDriverSearchDeviceInfo(value); } remove { this.remove_OnDriverSearchDeviceInfo(value); } }
		event _IEMRegSysEvents_OnDriverSearchDeviceProgressEventHandler _IEMRegSysEvents_Event.OnDriverSearchDeviceProgress { add { this.add_OnDriverSearchDeviceProgress(value); } remove { this.remove_OnDriverSearchDeviceProgress(value); } }
		event _IEMRegSysEvents_OnDriverSearchErrorEventHandler _IEMRegSysEvents_Event.OnDriverSearchError { add { this.add_OnDriverSearchError(value); } remove { this.remove_OnDriverSearchError(value); } }
		event _IEMRegSysEvents_OnDriverSearchStopEventHandler _IEMRegSysEvents_Event.OnDriverSearchStop { add { this.add_OnDriverSearchStop(value); } remove { this.remove_OnDriverSearchStop(value); } }
		event _IEMRegSysEvents_OnDriverSearchCancelEventHandler _IEMRegSysEvents_Event.OnDriverSearchCancel { add { this.add_OnDriverSearchCancel(value); } remove { this.remove_OnDriverSearchCancel(value); } }
	}
}
