/*
 * Delegate with the same signature as OnDriverSearchStop, taking one int count.
 */
namespace Interop.DaltaTra
{
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	public delegate void _IEMRegSysEvents_OnDriverSearchStopEventHandler([In] int lErrorCount);
}
