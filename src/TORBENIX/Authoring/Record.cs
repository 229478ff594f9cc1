/*
 * Declares the interop surface of a native disc-writing library: enumerating drives, reading a
 * disc's status, device utility actions, writing files or an image to disc, and polling or
 * aborting the running operation. The structures mirror fixed native layouts, so each string is an
 * inline buffer of set length rather than a pointer, and every field's order and size is part of
 * that contract. Calls that report to a window take its handle as their last argument.
 */
using System;
using System.Runtime.InteropServices;

namespace TORBENIX.Authoring
{
    public class Record
    {
        #region ENUMS

        /// <summary>
        /// Each member has a fixed, explicit value, so any code that casts one to int gets exactly
        /// that number whatever the declaration order.
        /// </summary>
        public enum Function
        {
            LoadDisk    = 1000,
            EjectDisk   = 2000,
            Erase       = 3001,
            FormatBDRE  = 8000
        }

        #endregion ENUMS

        #region STRUCTURES

        /// <summary>
        /// Room for up to eight drive names, filled by fuGetDrive through ref; a struct with
        /// default layout is marshaled sequentially, and each field is an inline ANSI buffer.
        /// </summary>
        public struct DR_PARAM
        {
            /// <summary>
            /// ByValTStr reserves 260 characters in place, including the terminating null, so at
            /// most 259 characters come through.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDrive0;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDrive1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDrive2;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDrive3;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDrive4;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDrive5;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDrive6;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDrive7;
        }

        /// <summary>
        /// Filled by fuGetDiscStatus through ref, so field order and sizes must match the native
        /// structure.
        /// </summary>
        public struct DISC_STATUS
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            public string szBook_Type;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string szDisc_Status;
            public uint nMax_Blocks;
            /// <summary>
            /// A char in a struct with the default ANSI character set marshals as a single byte, so
            /// this field takes one byte of the native layout.
            /// </summary>
            public char nSpeed_Count;
            /// <summary>
            /// Thirty-two unsigned speeds stored inline, right after nSpeed_Count.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public uint[] nWrite_Speed;
        }

        /// <summary>
        /// Wraps one path so that fuWrite can take an array of fixed-size entries, with the array's
        /// length passed separately as a ushort.
        /// </summary>
        public struct _PATH
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szObjectPath;
        }
        #endregion STRUCTURES

        #region METHODS
        //get the drive information on the system.
        [DllImport("writelib.dll")]
        public static extern int fuGetDrive(ref DR_PARAM pDrive, IntPtr hwnd);

        //check the status of disk.
        [DllImport("writelib.dll", CharSet = CharSet.Ansi)]
        public static extern int fuGetDiscStatus(
                                                [MarshalAs(UnmanagedType.LPStr)]
                                                string szDrive,
                                                ref DISC_STATUS pDiscStatus,
                                                IntPtr hWndParent);

        //controls the device from an external source.
        [DllImport("writelib.dll", CharSet = CharSet.Ansi)]
        public static extern void fuUtility(
                                            [MarshalAs(UnmanagedType.LPStr)]
                                            string szDrive,
                                            int nTool_Type,
                                            int nParam,
                                            IntPtr hwnd);

        //cancel the operation asynchronously.
        [DllImport("writelib.dll")]
        public static extern void fuAbort();

        //get the progress of current burn operation.
        [DllImport("writelib.dll")]
        public static extern int fuProgress();

        //get the current status of the writing device.
        [DllImport("writelib.dll")]
        public static extern int fuStatus();

        //write folder and file to disc
        [DllImport("writelib.dll", CharSet = CharSet.Ansi)]
        public static extern void fuWrite(int nBurn_Type,
                                            [MarshalAs(UnmanagedType.LPStr)]
                                            string szDrive,
                                            _PATH[] szInputObject,
                                            ushort nInputObjectCount,
                                            [MarshalAs(UnmanagedType.LPStr)]
                                            string szImage_File,
                                            [MarshalAs(UnmanagedType.LPStr)]
                                            string szVol_Title,
                                            [MarshalAs(UnmanagedType.LPStr)]
                                            string szPublisher,
                                            [MarshalAs(UnmanagedType.LPStr)]
                                            string szPreparer,
                                            IntPtr hwnd);

        #endregion METHODS
    }
}
