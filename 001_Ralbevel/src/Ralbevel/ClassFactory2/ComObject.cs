/*
 * Creates COM objects from a native DLL. It loads the module, turns an exported function into a
 * delegate, and calls it with a class id and an interface id to get a class factory. LibraryHandle
 * owns the module handle. GetClassFactory and GetClassFactory2 turn a nonzero result into a
 * Win32Exception, and CreateComInstance then asks the factory for an IUnknown instance.
 * CoGetClassObject offers the route through ole32.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Ralbevel.ClassFactory2
{
    public class ComObject
    {
        /// <summary>
        /// With PreserveSig false, a failing HRESULT is thrown as an exception, and the trailing
        /// out parameter becomes the return value, marshaled as an interface.
        /// </summary>
        [DllImport("ole32.dll", ExactSpelling = true, CharSet = CharSet.Unicode, PreserveSig = false)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public static extern object CoGetClassObject(
            [In][MarshalAs(UnmanagedType.LPStruct)] Guid rclsid,
            ComObject.CLSCTX dwClsContext, IntPtr pServerInfo,
            [In][MarshalAs(UnmanagedType.LPStruct)] Guid riid);

        /// <summary>
        /// A null outer object requests an instance without aggregation. The object's code lives in
        /// the loaded module, so the library must stay loaded while the object is in use.
        /// </summary>
        internal static object CreateComInstance(LibraryHandle library, Guid clsid)
        {
            // create class factory
            IClassFactory cf = GetClassFactory(library, clsid);

            // IUnknown
            Guid IID_IUnknown = new Guid(StringResources.StringTable.BFvWlZoOPc(26994)); object obj;

            // create the instance
            cf.CreateInstance(null, ref IID_IUnknown, out obj);
            return obj;
        }

        internal static IClassFactory GetClassFactory(LibraryHandle library, Guid clsid)
        {
            // The delegate signature must match the native export: two GUIDs passed by reference,
            // an interface out parameter and an int HRESULT result.
            GetClassFactoryDelegate d = (GetClassFactoryDelegate)Marshal.GetDelegateForFunctionPointer(library.GetFunctionPointer(StringResources.StringTable.BFvWlZoOPc(27070)), typeof(GetClassFactoryDelegate));
            Guid IID_IClassFactory = new Guid(StringResources.StringTable.BFvWlZoOPc(27108)); IClassFactory cf;

            int r = d(ref clsid, ref IID_IClassFactory, out cf);

            // Any nonzero result is treated as failure, including success codes other than zero.
            if (r != 0) { throw new Win32Exception(r, StringResources.StringTable.BFvWlZoOPc(27184)); }

            return cf;
        }

        internal static IClassFactory2 GetClassFactory2(LibraryHandle library, Guid clsid)
        {
            IntPtr a = library.GetFunctionPointer(StringResources.StringTable.BFvWlZoOPc(27070));

            if (a == IntPtr.Zero) { throw new Exception(library.FileName + StringResources.StringTable.BFvWlZoOPc(27242)); }

            GetClassFactory2Delegate b = (GetClassFactory2Delegate)Marshal.GetDelegateForFunctionPointer(a, typeof(GetClassFactory2Delegate));

            // The interface id is taken from the Guid attribute declared on IClassFactory2.
            Guid IID_IClassFactory2 = typeof(IClassFactory2).GUID; IClassFactory2 cf2;
            int r = b(ref clsid, ref IID_IClassFactory2, out cf2);
            if (r != 0) { throw new Win32Exception(r, StringResources.StringTable.BFvWlZoOPc(27288)); }
            return cf2;
        }

        public ComObject() { }

        internal class LibraryHandle : IDisposable
        {
            private readonly IntPtr handle; private readonly string fileName;

            public static LibraryHandle Load(string fileName)
            {
                // The last Win32 error is read right after LoadLibrary, which records it because
                // SetLastError is true. The message appends the file name.
                LibraryHandle library = new LibraryHandle(NativeMethods.LoadLibrary(fileName), fileName); if (library.handle == IntPtr.Zero) { throw new Win32Exception(Marshal.GetLastWin32Error(), StringResources.StringTable.BFvWlZoOPc(30014) + fileName); } return library;
            }

            private LibraryHandle(IntPtr libraryHandle, string libraryFileName) { fileName = libraryFileName; handle = libraryHandle; }

            /// <summary>
            /// Dispose suppresses finalization, so this runs only for libraries that were never
            /// disposed.
            /// </summary>
            ~LibraryHandle() { if (handle != IntPtr.Zero) { NativeMethods.FreeLibrary(handle); } }

            public void Dispose() { if (handle != IntPtr.Zero) { NativeMethods.FreeLibrary(handle); } GC.SuppressFinalize(this); }

            /// <summary>
            /// Resolves an export in this module. A zero address throws with the last Win32 error
            /// and a message formatted with procedureName and the file name.
            /// </summary>
            public IntPtr GetFunctionPointer(string procedureName)
            {
                IntPtr k = NativeMethods.GetProcAddress(handle, StringResources.StringTable.BFvWlZoOPc(27070)); if (k == IntPtr.Zero)
                { int l = Marshal.GetLastWin32Error(); string e = string.Format(StringResources.StringTable.BFvWlZoOPc(30060), procedureName, fileName); throw new Win32Exception(l, e); }
                return k;
            }

            public string FileName { get { return fileName; } }

            private static class NativeMethods
            {
                /// <summary>
                /// CharSet.Ansi suits GetProcAddress, which takes export names as narrow strings.
                /// </summary>
                [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
                public static extern IntPtr GetProcAddress(IntPtr p0, string p1);

                [DllImport("kernel32.dll")]
                public static extern bool FreeLibrary(IntPtr p0);

                [DllImport("kernel32.dll", SetLastError = true)]
                public static extern IntPtr LoadLibrary(string p0);
            }
        }

        /// <summary>
        /// Class-context flags; each member is a single bit, so members combine with bitwise OR.
        /// </summary>
        [Flags]
        public enum CLSCTX : uint
        {
            CLSCTX_INPROC_SERVER = 0x1,
            CLSCTX_INPROC_HANDLER = 0x2,
            CLSCTX_LOCAL_SERVER = 0x4,
            CLSCTX_INPROC_SERVER16 = 0x8,
            CLSCTX_REMOTE_SERVER = 0x10,
            CLSCTX_INPROC_HANDLER16 = 0x20,
            CLSCTX_RESERVED1 = 0x40,
            CLSCTX_RESERVED2 = 0x80,
            CLSCTX_RESERVED3 = 0x100,
            CLSCTX_RESERVED4 = 0x200,
            CLSCTX_NO_CODE_DOWNLOAD = 0x400,
            CLSCTX_RESERVED5 = 0x800,
            CLSCTX_NO_CUSTOM_MARSHAL = 0x1000,
            CLSCTX_ENABLE_CODE_DOWNLOAD = 0x2000,
            CLSCTX_NO_FAILURE_LOG = 0x4000,
            CLSCTX_DISABLE_AAA = 0x8000,
            CLSCTX_ENABLE_AAA = 0x10000,
            CLSCTX_FROM_DEFAULT_CONTEXT = 0x20000,

            /// <summary>
            /// Composite contexts: CLSCTX_INPROC is 0x1|0x2 = 0x3, CLSCTX_SERVER is 0x1|0x4|0x10 =
            /// 0x15, and CLSCTX_ALL adds 0x2 to give 0x17.
            /// </summary>
            CLSCTX_INPROC = CLSCTX_INPROC_SERVER | CLSCTX_INPROC_HANDLER,
            CLSCTX_SERVER = CLSCTX_INPROC_SERVER | CLSCTX_LOCAL_SERVER | CLSCTX_REMOTE_SERVER,
            CLSCTX_ALL = CLSCTX_SERVER | CLSCTX_INPROC_HANDLER
        }


        /// <summary>
        /// Exposes methods that either create objects of the same type or 
        /// enable an object application to control when its class factories allows new instances.
        /// </summary>
        [ComImport, Guid("00000001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        ComVisible(false)]
        internal interface IClassFactory
        {
            /// <summary>
            /// Creates an uninitialized object.
            /// </summary>
            void CreateInstance([MarshalAs(UnmanagedType.Interface)] object pUnkOuter, ref Guid refiid,
                [MarshalAs(UnmanagedType.Interface)] out object ppunk);

            /// <summary>
            /// Locks object application open in memory.
            /// </summary>
            void LockServer(bool fLock);
        }

        /// <summary>
        /// The methods are declared in vtable order, with the IClassFactory methods first, so the
        /// slots line up with the native interface. As a ComImport interface, its failing HRESULTs
        /// become exceptions, which is why CreateInstance returns the object directly.
        /// </summary>
        [ComImport]
        [Guid("B196B28F-BAB4-101A-B69C-00AA00341D07")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IClassFactory2
        {
            /// <summary>
            /// Creates an uninitialized object.
            /// </summary>
            [return: MarshalAs(UnmanagedType.Interface)]
            object CreateInstance([In][MarshalAs(UnmanagedType.Interface)] object unused, [In][MarshalAs(UnmanagedType.LPStruct)] Guid iid);

            /// <summary>
            /// Locks object application open in memory.
            /// </summary>
            void LockServer(int fLock);
            /// <summary>
            /// Returns the raw pointer as given, with no marshaling to a managed structure.
            /// </summary>
            IntPtr GetLicInfo();
            /// <summary>
            /// The license key comes back as a BSTR, which is converted to a managed string.
            /// </summary>
            [return: MarshalAs(UnmanagedType.BStr)]
            string RequestLicKey([In][MarshalAs(UnmanagedType.U4)] int reserved);
            /// <summary>
            /// Creates an instance with a license key, which is passed as a BSTR.
            /// </summary>
            [return: MarshalAs(UnmanagedType.Interface)]
            object CreateInstanceLic([In][MarshalAs(UnmanagedType.Interface)] object pUnkOuter,
                [In][MarshalAs(UnmanagedType.Interface)] object pUnkReserved,
                [In][MarshalAs(UnmanagedType.LPStruct)] Guid iid, [In][MarshalAs(UnmanagedType.BStr)] string bstrKey);
        }

        /// <summary>
        /// The two delegates differ only in the interface type marshaled into the out parameter.
        /// </summary>
        private delegate int GetClassFactory2Delegate(ref Guid clsid, ref Guid iid,
            [MarshalAs(UnmanagedType.Interface)] out IClassFactory2 classFactory);

        private delegate int GetClassFactoryDelegate(ref Guid clsid, ref Guid iid,
            [MarshalAs(UnmanagedType.Interface)] out IClassFactory classFactory);
    }
}
