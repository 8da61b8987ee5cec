/*
 * Delegate matching OnDriverSearchDeviceProgress; a handler may change vbCanceled, which flows
 * back by reference.
 */
namespace Interop.DaltaTra
{
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	public delegate void _IEMRegSysEvents_OnDriverSearchDeviceProgressEventHandler([In] int lIndex, [In] int lDeviceCount, [In] [Out] ref bool vbCanceled);
}
