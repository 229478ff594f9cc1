/*
 * Declares the native entry points for disc authoring: a BD library that builds the disc's folders
 * from an XML script, and a DVD library that works from a script file, each with an abort call.
 * AuthoringManager makes the BD call on a worker thread with the progress window's handle, and on
 * cancel it calls the BD abort from the waiting thread.
 */
using System;
using System.Runtime.InteropServices;

namespace Authoringware
{
    public class Author
    {
        #region METHODS
        [DllImport("BDlib.dll", CharSet = CharSet.Ansi)]

        public static extern void fuAuthor_Script_BD(IntPtr hwnd,

                                                    [MarshalAs(

                                                                UnmanagedType.LPStr)]

                                                    string szXMLFile);


        /// <summary>
        /// Passes the script as text instead of a file path, along with index bytes and their
        /// count.
        /// </summary>
        [DllImport("BDlib.dll", CharSet = CharSet.Ansi)]

        public static extern void fuAuthor_Script_BD_Ex(IntPtr hwnd,

                                            [MarshalAs(UnmanagedType.LPStr)]

                                              string szXMLData,
                                              [MarshalAs(UnmanagedType.LPArray)]
                                              byte[] pIndexData,
                                              Int64 indexSize);

        [DllImport("BDlib.dll", CharSet = CharSet.Ansi)]

        public static extern void fuAbort_BD();


        // DVD MyDVD Authoring dll
        [DllImport("dvdlibx.dll")]
        public static extern void fuAuthor_Script_VB(IntPtr hwnd, string file);

        [DllImport("dvdlibx.dll")]
        public static extern void fuAbort_VB();
        #endregion METHODS
    }
}
