/*
 * Delegate matching OnDriverSearchCancel; any handler must assign bCanceled before it returns.
 */
namespace Interop.DaltaTra
{
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	public delegate void _IEMRegSysEvents_OnDriverSearchCancelEventHandler(out bool bCanceled);
}
