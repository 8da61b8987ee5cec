/*
 * Declares a dispatch-only COM interface with six void members, each bound by its DispId rather
 * than its position. String arguments cross as BSTR, and two members hand a bool back to the
 * caller.
 */
namespace Interop.DaltaTra
{
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System;

	/// <summary>
	/// Calls go through IDispatch, so renumbering a DispId breaks binding with the COM side.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("4ADF112E-7CAE-4AF4-AFFE-D77B50F88750")]
	[ComImport]
	public interface _IEMRegSysEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void OnDriverSearchStart([In] int lDeviceCount);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void OnDriverSearchDeviceInfo([In] int lIndex, [In] int lDeviceCount, [In] [MarshalAs(UnmanagedType.BStr)] string bstrDeviceInfoXML);

		/// <summary>
		/// vbCanceled goes in and comes back, so an implementer can change the caller's value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void OnDriverSearchDeviceProgress([In] int lIndex, [In] int lDeviceCount, [In] [Out] ref bool vbCanceled);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		void OnDriverSearchError([In] int lIndex, [In] [MarshalAs(UnmanagedType.BStr)] string bstrDeviceInfoXML);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		void OnDriverSearchStop([In] int lErrorCount);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		void OnDriverSearchCancel(out bool bCanceled);
	}
}
