/*
 * P/Invoke declarations for three kernel32 functions that load a library, get a loaded module's
 * handle by name and free a module; the two handle-returning calls yield IntPtr.Zero on failure.
 */
using System;
using System.Runtime.InteropServices;

namespace TORBENIX.Authoring
{
    public class Kernel32
    {
        [DllImport("Kernel32", EntryPoint = "FreeLibrary")]
        public static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("Kernel32", EntryPoint = "GetModuleHandle")]
        public static extern IntPtr GetModuleHandle(string lpModuleName);

        [DllImport("kernel32", EntryPoint = "LoadLibrary")]
        public static extern IntPtr LoadLibrary(string lpLibFileName);
    }
}
