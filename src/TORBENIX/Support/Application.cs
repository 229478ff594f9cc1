using DVR.Basics;
using HS.Gui;
using HS.Services;
using TORBENIX.Core;
using TORBENIX.Core.Services;

namespace TORBENIX.Support
{
    /// <summary>The support application as its pages and editors see it: name, texts, core and log folder.</summary>
    public static class Application
    {
        private static EditorCore _core;

        public static string Name => ProductInformation.ApplicationName;

        public static string ProductVersion => System.Windows.Forms.Application.ProductVersion;

        /// <summary>Identifies the application; an editor it starts has this handler.</summary>
        public static readonly object Handler = new object();

        /// <summary>The core shared by the application's editors.</summary>
        public static EditorCore Core => _core ?? (_core = new EditorCore());

        /// <summary>Set to stop the search for updates.</summary>
        public static bool SearchingCancelled { get; set; }

        /// <summary>Folder of the application's logs.</summary>
        public static string AppInfoDir => UserData.GetUserDirectory("Log").TrimEnd('/', '\\');

        /// <summary>Log file of the program's other modules (in AppInfoDir).</summary>
        public static string OtherModuleLogFileName => "TORBENIX_Error.log";

        public static string GetInfo(string key)
        {
            return Language.GetString(key);
        }

        /// <summary>Logs the error and returns it as a signal for the page to show.</summary>
        public static Signal DumpException(string message)
        {
            HS.Services.Log.Error(message);
            return new Signal(message);
        }
    }
}
