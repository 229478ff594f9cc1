/*
 * Declares kernel32 functions for loading a DLL into the process, finding the handle of a loaded
 * module and unloading it.
 */
using System;
using System.Runtime.InteropServices;

namespace Authoringware
{
    public class Kernel32
    {
        #region METHODS

        //load the buring dll.
        [DllImport("kernel32")]
        public static extern nint LoadLibrary(string lpLibFileName);

        /// <summary>
        /// Returns zero when the module is not already loaded in the process; it does not load it.
        /// </summary>
        [DllImport("Kernel32")]
        public static extern nint GetModuleHandle(string lpModuleName);

        [DllImport("Kernel32")]
        public static extern bool FreeLibrary(nint hModule);


        #endregion METHODS
    }
}
