using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DVR.Conversion;
using HS.Gui;
using HS.Services;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>The names, message data and update address of the support helper.</summary>
    public partial class SupportHelper
    {
        const string _SUPPORTPATH = "Support";
        const string _SYSINFOFILE = "SysInfo.xml";
        const string _SYSINFOPATH = "SystemInformation.txt";
        const string _SCREENSHOTFILE = "Screenshot.png";
        const string _FILTERFILE = "Filtergraph.grf";

        internal SupportHelper()
        {
            Directory.CreateDirectory(TemporaryFolder);
        }

        /// <summary>A helper for the request's info (null: none yet).</summary>
        internal SupportHelper(SupportInfo info) : this()
        {
            _info = info;
        }

        /// <summary>Archive name of a request: product, ".support.", request id and user id (4 digits each).</summary>
        internal static string CreateZipName(int userId, long requestId)
        {
            return ProductInformation.Name.Replace(" ", "").ToLower() + ".support." + (requestId % 10000).ToString("D4") + (userId % 10000).ToString("D4") + ".zip";
        }

        /// <summary>The support files there are: the collected ones and the stored archives.</summary>
        internal IEnumerable<string> ListOfFiles
        {
            get
            {
                foreach (string file in new[] { SysInfoFilePath, SupportRequestFilePath, ScreenshotFilePath, FiltergraphFilePath })
                    if (File.Exists(file))
                        yield return file;
                foreach (string file in Directory.GetFiles(ApplicationDirectories.Data, SupportFilePattern))
                    yield return file;
            }
        }

        /// <summary>The TV channel the message is about.</summary>
        internal string TvChannel { get; set; } = "";

        /// <summary>The categories of a message, in the order of the message type page: recording, playback, EPG, other.</summary>
        internal List<string> UserMessageCategory => new List<string> { Language.GetString("Category.Recording"), Language.GetString("Category.Playback"), Language.GetString("Category.EPG"), Language.GetString("Category.Other") };

        /// <summary>The hardware and software of this system, one "name: value" line each.</summary>
        private static string SystemSummary()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("Program: " + ProductInformation.ApplicationName + " " + typeof(SupportHelper).Assembly.GetName().Version);
            text.AppendLine("Operating system: " + Environment.OSVersion + (Environment.Is64BitOperatingSystem ? ", 64 bit" : ", 32 bit"));
            text.AppendLine("Runtime: " + (Type.GetType("Mono.Runtime") != null ? "Mono, CLR " : "CLR ") + Environment.Version);
            text.AppendLine("Processors: " + Environment.ProcessorCount);
            text.AppendLine("Culture: " + System.Globalization.CultureInfo.CurrentCulture.Name);
            foreach (Screen screen in Screen.AllScreens)
                text.AppendLine("Screen: " + screen.Bounds.Width + "x" + screen.Bounds.Height);
            foreach (DriveInfo drive in DriveInfo.GetDrives())
                if (drive.DriveType == DriveType.Fixed && drive.IsReady)
                    text.AppendLine("Drive: " + drive.Name + ", " + drive.AvailableFreeSpace / 1048576 + " of " + drive.TotalSize / 1048576 + " MB free");
            foreach (string device in TORBENIX.Base.Config.ConnectedDevices)
                text.AppendLine("Capture device: " + device);
            return text.ToString();
        }

        /// <summary>Address the program's updates are downloaded from (UpdateForm).</summary>
        internal static string UpdateURL => TORBENIX.Services.Properties.Settings.Default.Support_UpdateURL;
    }
}
