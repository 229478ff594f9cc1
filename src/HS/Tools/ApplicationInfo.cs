using System;
using System.IO;

namespace HS.Tools
{
    public static class ApplicationInfo
    {
        public static string ApplicationDirectory => AppDomain.CurrentDomain.BaseDirectory;

        public static string ApplicationName => HS.Gui.ProductInformation.ApplicationName;

        public static string GetVersionString()
        {
            return typeof(ApplicationInfo).Assembly.GetName().Version.ToString();
        }

        /// <summary>Holders of the licence: none, the program is not licensed.</summary>
        public static string LicensedTo1 => "";

        public static string LicensedTo2 => "";

        /// <summary>Writes the program's debug log into the file (appended or replacing it).</summary>
        public static void CreateLogEntry(string file, bool append)
        {
            string log = File.Exists(TORBENIX.Base.Config.DebugLog) ? File.ReadAllText(TORBENIX.Base.Config.DebugLog) : "";
            if (append)
                File.AppendAllText(file, log);
            else
                File.WriteAllText(file, log);
        }
    }
}
