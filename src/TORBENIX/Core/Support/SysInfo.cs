using System.IO;

namespace TORBENIX.Core.Support
{
    /// <summary>The system information collected for a support request: a folder with its text file.</summary>
    public class SysInfo
    {
        /// <summary>True when the last collection failed.</summary>
        public static bool HasError { get; set; }

        public DirectoryInfo Directory { get; set; }

        public string File => Path.Combine(Directory.FullName, "sysinfo.txt");

        public SysInfo Clone()
        {
            return new SysInfo { Directory = new DirectoryInfo(Directory.FullName) };
        }
    }
}
