// Stand-in for the native optical-disc writing SDK: string marshalling of its C interface (see Drive.cs).
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace WriterNative
{
    public static unsafe class WriterMarshalling
    {
        // Strings that the library hands out stay valid for the life of the process, as C string constants do.
        static readonly ConcurrentDictionary<string, IntPtr> ansi = new ConcurrentDictionary<string, IntPtr>();
        static readonly ConcurrentDictionary<string, IntPtr> wide = new ConcurrentDictionary<string, IntPtr>();

        internal static sbyte* Ansi(string s) => (sbyte*)ansi.GetOrAdd(s, Marshal.StringToHGlobalAnsi);
        internal static char* Wide(string s) => (char*)wide.GetOrAdd(s, Marshal.StringToHGlobalUni);

        public static string MarshalAsString(sbyte* s) => s == null ? null : Marshal.PtrToStringAnsi((IntPtr)s);

        public static string MarshalAsString(char* s) => s == null ? null : new string(s);

        /// <summary>A C string copy of s (null for null); the caller frees it with Marshal.FreeHGlobal.</summary>
        public static sbyte* MarshalAsCChar(string s) => s == null ? null : (sbyte*)Marshal.StringToHGlobalAnsi(s);

        /// <summary>Prepares the wrapper: opens the stand-in drive's folder, making it on first use. The flag is not used here.</summary>
        public static void WriterInitialize(bool flag) => Drive.Open();
    }
}
