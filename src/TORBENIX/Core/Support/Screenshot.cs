/*
 * Finds the support screenshot in the user's SysInfo folder and tells its size in bytes.
 */
using System.IO;
using DVR.Basics;

namespace TORBENIX.Core.Support
{
    /// <summary>The screenshot of the support data.</summary>
    public static class Screenshot
    {
        public static string Path => UserData.GetUserDirectory("SysInfo") + "screenshot.png";

        /// <summary>
        /// Zero when no screenshot file exists yet.
        /// </summary>
        public static long ByteSize => File.Exists(Path) ? new FileInfo(Path).Length : 0;
    }
}
