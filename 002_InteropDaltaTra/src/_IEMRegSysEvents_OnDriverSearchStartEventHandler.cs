/*
 * Delegate with the same signature as OnDriverSearchStart, taking one int count.
 */
namespace Interop.DaltaTra
{
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	public delegate void _IEMRegSysEvents_OnDriverSearchStartEventHandler([In] int lDeviceCount);
}
