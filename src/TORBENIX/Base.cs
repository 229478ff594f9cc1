/*
 * Gathers the support part's globals in one static class. Folders and log files come from the user
 * directory, and project paths come from Paths.ProjectRoot. Texts come from the language service,
 * and station licence flags are fixed values. Connected capture devices are found by asking the
 * capture driver each time they are read, and DriverInfo does this when it is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DVR.Basics;
using DVR.Classes;
using TORBENIX.Projects;

namespace TORBENIX
{
    /// <summary>
    /// The device product's globals as the support part reads them: its folders and logs, texts,
    /// the open project and the capture device in use.
    /// </summary>
    public static class Base
    {
        public static class Config
        {
            /// <summary>Folder of the support packages.</summary>
            public static string Local => UserData.GetUserDirectory("Support");

            public static string Temp => UserData.GetUserDirectory("Temp");

            public static string DebugLog => UserData.GetUserDirectory("Log") + "TORBENIX.log";

            public static string ErrorLog => UserData.GetUserDirectory("Log") + "TORBENIX_Error.log";

            /// <summary>This machine's address (the master of local projects).</summary>
            public static string IP => "127.0.0.1";

            public static string LocalInfoPage => HS.Gui.ProductInformation.HelpbaseUrl;

            /// <summary>True when the user works without the shared configuration.</summary>
            public static bool UserRoot => false;

            /// <summary>
            /// Every read builds a new capture object, starts its driver, copies the device names
            /// and shuts it down again, so the list is fresh each time but costly to get; when the
            /// driver does not start, the list is empty.
            /// </summary>
            public static List<string> ConnectedDevices
            {
                get
                {
                    List<string> devices = new List<string>();
                    VxAPI.VideoCapture capture = new VxAPI.VideoCapture();
                    if (capture.InitializeDriver())
                        foreach (VxAPI.DeviceInformation device in capture.DeviceInformation)
                            devices.Add(device.DeviceName);
                    // ShutDown runs whether or not InitializeDriver succeeded.
                    capture.ShutDown();
                    return devices;
                }
            }

            // Station features the licence would enable: none without a licence.
            public static bool Sync3 => false;
            public static bool DNLELic => false;
            public static bool DNLEXPLic => false;
            public static bool LanStation => false;
            public static bool LanStationXP => false;
            public static bool ServerView => false;

            /// <summary>Place of the main window.</summary>
            public static MainMenuPlace MainMenu => new MainMenuPlace(Gui.UiService.MainForm);
        }

        /// <summary>
        /// With no main form the position is 0,0, but the form is then centred on the screen, so
        /// Left and Top are not used.
        /// </summary>
        public class MainMenuPlace
        {
            public MainMenuPlace(Form main)
            {
                Left = main != null ? main.Left : 0;
                Top = main != null ? main.Top : 0;
                StartPosition = main != null ? FormStartPosition.Manual : FormStartPosition.CenterScreen;
            }

            public int Left { get; }
            public int Top { get; }
            public FormStartPosition StartPosition { get; }
        }

        public class Texts
        {
            public string this[string key] => HS.Services.Language.GetString(key);

            /// <summary>
            /// Looks the key up exactly as the indexer does and returns that string unchanged.
            /// </summary>
            public string InsertReplacers(string key)
            {
                return HS.Services.Language.GetString(key);
            }
        }

        public static readonly Texts Lang = new Texts();

        public static class Log
        {
            public static void Debug(string text)
            {
                NamedLog.WriteToDebugLog(text);
            }

            /// <summary>
            /// The text is formatted only when arguments are given, so braces in a plain message
            /// are written as they stand; for example Debug("step {0}", info, 3) writes info's
            /// text, then ": step 3".
            /// </summary>
            public static void Debug(string format, NamedLog.DebugInfo info, params object[] args)
            {
                NamedLog.WriteToDebugLog(info + ": " + (args.Length == 0 ? format : string.Format(format, args)));
            }
        }

        public static string CurrentUser => Environment.UserName;

        public static class GlobalProjectVx
        {
            /// <summary>The capture device in use, as its driver describes it.</summary>
            public static readonly DriverInfo iDrv = new DriverInfo();
        }

        public class DriverInfo
        {
            public string Manufacturer = "";
            /// <summary>
            /// This initializer reads ConnectedDevices twice, and each read queries the driver;
            /// through GlobalProjectVx.iDrv it runs once, when that static field is first set up.
            /// </summary>
            public string DeviceName = Config.ConnectedDevices.Count > 0 ? Config.ConnectedDevices[0] : "";
            public string Firmware = "";
            public string Specification = "";
        }

        /// <summary>
        /// Gives the same folder as ProjectListPath: the project root with a trailing separator.
        /// </summary>
        public static string GlobalRootPath => Paths.ProjectRoot + Path.DirectorySeparatorChar;

        public static Project Project => ProjectManager.Current;

        public static string ProjectListPath => Paths.ProjectRoot + Path.DirectorySeparatorChar;

        /// <summary>
        /// For a project named "A" this is the project root, then "A", then a separator; the menus
        /// and thumbnails paths return this same folder.
        /// </summary>
        public static string ProjectPath(Project project)
        {
            return Path.Combine(Paths.ProjectRoot, project.Name) + Path.DirectorySeparatorChar;
        }

        public static string ProjectMenusPath(Project project)
        {
            return ProjectPath(project);
        }

        public static string ProjectThumbsPath(Project project)
        {
            return ProjectPath(project);
        }

        /// <summary>The job (database) name of the project.</summary>
        public static string GetProjJob(string name)
        {
            return name;
        }
    }
}
