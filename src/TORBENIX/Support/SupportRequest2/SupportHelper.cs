/*
 * Builds a support package: a zip archive named from the wizard's SupportInfo and filled with
 * system details, a screenshot, menu, log, project and config files and the serialized request.
 * Open must come first, since it creates the archive and the temporary folder that the collect
 * methods write helper files into; each collect method then adds entries through the shared ZIP
 * field, and Close must follow the last of them. Load reopens an existing package and reads the
 * request back from the entry CollectSupportInfo writes. UploadSupportRequest hands the package
 * path to the uploader and passes its progress on through the Progress event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Threading;

using VxAPI;
using TORBENIX.Projects;
using DVR.Classes;
using DVR.Lizenz;

namespace TORBENIX.Support.SupportRequest2 {
	public partial class SupportHelper {

        /// <summary>
        /// The archive that Open creates or Load opens; the collect methods write into it until
        /// Close.
        /// </summary>
        private ZipStorer _zip;
        /// <summary>
        /// Set by Open or Load; CollectSystemInformation, CollectSupportInfo and the sample methods
        /// read it.
        /// </summary>
        private SupportInfo _info;
        private long _requestId;

        #region

        /// <summary>
        /// {0} receives the "_timestamp_serial_ID(customer)" text built in SupportFilePath.
        /// </summary>
        internal static string SupportFilePattern
        {
            get { return ("Support_{0}.hss"); }
        }

        /// <summary>
        /// gibt device unabhängigen Pfad zurück
        /// </summary>
        public static string SupportFilePathTemp
        {
            // A fixed name in Base.Config.Temp, the same for every request.
            get
            {
                return Base.Config.Temp + "SupportFile.HSS";
            }
        }

        public string SupportFilePath
        {
            get
            {
                Base.Log.Debug("DropFilePath 2: " + Base.Config.Temp, NamedLog.DebugInfo.Support);



                // With TimeStamp "T1", serial "S7" and customer number 42 the info is
                // "_T1_S7_ID(42)", so the package is Base.Config.Local +
                // "Support__T1_S7_ID(42).hss", with a double underscore from pattern and info. The
                // values come from SupportForm.SupportInfo, not from Info, so changing them before
                // Close points later calls at another file.
                var info = String.Format("_{0}_{1}_ID({2})", SupportForm.SupportInfo.TimeStamp, SupportForm.SupportInfo.InfoDevice.SerialNumber, SupportForm.SupportInfo.CustomerNumber);

                Base.Log.Debug("User {0} changed Drop info", NamedLog.DebugInfo.Support, SupportForm.SupportInfo.UserID);

                return string.Format(Base.Config.Local + SupportFilePattern, info);
            }
        }

        internal static string TemporaryFolder
        {
            get
            {
                // Uses the same info text as the package name, so in the example above the folder
                // is Base.Config.Local + "_T1_S7_ID(42)" plus a separator, next to its package.
                var info = String.Format("_{0}_{1}_ID({2})", SupportForm.SupportInfo.TimeStamp, SupportForm.SupportInfo.InfoDevice.SerialNumber, SupportForm.SupportInfo.CustomerNumber);
                // The result ends in a directory separator, so callers append file names to it
                // directly (the screenshot is saved by native code, which takes no backslash).
                return string.Format(Base.Config.Local + info + Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// This and the paths below sit inside TemporaryFolder, so they can be written only after
        /// Open has created it.
        /// </summary>
        internal static string SysInfoFilePath
        {
            get
            {
                return TemporaryFolder + @"systeminformationen.hsi";
            }
        }

        internal static string SupportRequestFilePath
        {
            get
            {
                return TemporaryFolder + @"supportrequest.xml";
            }
        }

        internal static string ScreenshotFilePath
        {
            get
            {
                return TemporaryFolder + @"SupportRequest_Screenshot.png";
            }
        }

        internal static string FiltergraphFilePath
        {
            get
            {
                return TemporaryFolder + @"Filtergraph.grf";
            }
        }

        internal ZipStorer ZIP
        {
            get
            {
                return _zip;
            }
            set
            {
                _zip = value;
            }
        }
        
        internal SupportInfo Info
        {
            get
            {
                return _info;
            }
            set
            {
                _info = value;
            }
        }

        internal long RequestId
        {
            get
            {
                return _requestId;
            }
            set
            {
                _requestId = value;
            }
        }

        internal void Open(SupportInfo info)
        {
            Base.Log.Debug("DropFilePath 3: ", NamedLog.DebugInfo.Support);

            Info = info;
            // Int32.GetHashCode returns the value itself, so customer number 42 gives a RequestId
            // of 42.
            RequestId = info.CustomerNumber.GetHashCode();
            Base.Log.Debug("DropFilePath 4: ", NamedLog.DebugInfo.Support);
            // The archive is started at SupportFilePath with an empty comment;
            // Directory.CreateDirectory then makes the temporary folder and does nothing if it
            // already exists.
            ZIP = ZipStorer.Create(SupportFilePath, "");
            Directory.CreateDirectory(TemporaryFolder);
            Base.Log.Debug("DropFilePath 5: ", NamedLog.DebugInfo.Support);
        }

        internal SupportInfo Load()
        {
            // The request's XML is read from its entry in the package, which stays open for more
            // files until Close.
            ZIP = ZipStorer.Open(SupportFilePath, FileAccess.ReadWrite);
            // Reads the entry CollectSupportInfo adds under this name into SupportRequestFilePath,
            // which is then deserialized.
            ZIP.ExtractFile("supportRequest.sui", SupportRequestFilePath);
            Info = (SupportInfo) LocalXmlSerializer.Load(typeof(SupportInfo), SupportRequestFilePath, "\r\r");

            // Same derivation as in Open, so a loaded request gets the same id as when it was
            // built.
            RequestId = Info.CustomerNumber.GetHashCode();

            return Info;
        }

        internal void Close()
        {
            // Finishes the archive; every AddFile has to come after Open or Load and before this
            // call.
            ZIP.Close();
        }
        #endregion

        #region public static methods

        #region ### collect method
        /// <summary>
        /// Collects the System information.
        /// </summary>
        internal void CollectSystemInformation()
        {
            
            // The stopwatch only times the method: t1 is taken at the start, t2 after the registry
            // section, and their difference is logged before the files are added.
            System.Diagnostics.Stopwatch sw = new Stopwatch();
            sw.Start();

            TimeSpan t1 = new TimeSpan();
            TimeSpan t2 = new TimeSpan();
            TimeSpan t3 = new TimeSpan();
            t1 = sw.Elapsed;


            Base.Log.Debug( "Collecting system information", NamedLog.DebugInfo.Support);
            var listDeviceInfo = new List<string>();
            DeviceInformation[] devInfo;
            // If InitializeDriver fails the device list stays empty and the hardware file is added
            // empty; ShutDown runs either way.
            VxAPI.VideoCapture av = new VideoCapture();

            if (av.InitializeDriver())
            {
                devInfo = av.DeviceInformation;
                foreach (DeviceInformation info in devInfo)
                {
                    // One line per capture device, for example "Device 1: " followed by its name.
                    listDeviceInfo.Add(string.Format("Device {0}: {1}", info.Number, info.DeviceName));
                }
            }
            av.ShutDown();

            // Each of these seven files gets a fresh GUID prefix, so a repeated run writes new
            // files instead of reusing old ones in the folder. Guid.ToString gives 36 lowercase
            // hex digits and hyphens, which the regex at the end strips, leaving
            // "sysInfoHardware.txt"; the fixed names do not start with 36 such characters and keep
            // their names.
            var connectedDevices = string.Format("{0}{1}{2}", TemporaryFolder, Guid.NewGuid().ToString(), "sysInfoConnectedDevices.txt");
            var sync3 = string.Format("{0}{1}{2}", TemporaryFolder, Guid.NewGuid().ToString(), "sysInfoSyncMode3.txt"); 
            var hardware = string.Format("{0}{1}{2}", TemporaryFolder, Guid.NewGuid().ToString(), "sysInfoHardware.txt");
            var ownStations = string.Format("{0}{1}{2}", TemporaryFolder, Guid.NewGuid().ToString(), "sysInfoOwnStations.txt");
            var projectInfo = string.Format("{0}{1}{2}", TemporaryFolder, Guid.NewGuid().ToString(), "sysInfoProjectInfo.txt");
            var sysInfo = string.Format("{0}{1}{2}", TemporaryFolder, Guid.NewGuid().ToString(), "sysInfoMisc.txt"); 
            var hardwareName = string.Format("{0}{1}{2}", TemporaryFolder, Guid.NewGuid().ToString(), "sysInfoHardwareName.txt");

            var devFindName = String.Format("{0}{1}", TemporaryFolder, "GeraeteFind.ini");
            var hssrInfo = String.Format("{0}{1}", TemporaryFolder, "HSSR_Info.txt");

               

            // Every file is created or truncated empty first, so each exists when AddFile checks
            // for it, even if its section writes nothing or fails.
            File.Create(SysInfoFilePath).Close();
            File.Create(connectedDevices).Close();
            File.Create(sync3).Close();
            File.Create(hardware).Close();
            File.Create(ownStations).Close();
            File.Create(projectInfo).Close();
            File.Create(sysInfo).Close();
            File.Create(hardwareName).Close();
            File.Create(devFindName).Close();
            File.Create(hssrInfo).Close();


            
            Thread.Sleep(1);
            var infoFile = new StreamWriter(hardware);
            foreach (var device in listDeviceInfo)
            {
                infoFile.WriteLine(device);
            }
            infoFile.Close();

            Thread.Sleep(1);
            #region Collect info connected devices
            infoFile = new StreamWriter(connectedDevices);
            // Written as the count, an equals sign and the collection's ToString text.
            infoFile.Write(Base.Config.ConnectedDevices.Count + "=" + Base.Config.ConnectedDevices.ToString());
            infoFile.Close();
            #endregion

            Thread.Sleep(1);
            #region Collect info sync-3 connection
            infoFile = new StreamWriter(sync3);
            infoFile.Write("Sync-3: " + Base.Config.Sync3.ToString());
            infoFile.Close();
            #endregion

            #region Collect info device search
            // A failure in the device-search query is logged and leaves GeraeteFind.ini empty; the
            // writer is closed after the catch in both cases.
            infoFile = new StreamWriter(devFindName);
            try
            {
                infoFile.WriteLine(GlobalLizenzMgm.GlobalVxLizenz.GetGeraetFindInfo());
            }
            catch (Exception e1)
            {
                Base.Log.Debug("Error getting device search-Info:" + e1.StackTrace, NamedLog.DebugInfo.Support);
            }
            infoFile.Close();

            // The driver's manufacturer, name, firmware and specification, one per line with "\n"
            // endings.
            String InfoStringCollection = "Manufactor: " + Base.GlobalProjectVx.iDrv.Manufacturer + "\n"
                + "Devicename: " + Base.GlobalProjectVx.iDrv.DeviceName + "\n"
                + "Firmware: " + Base.GlobalProjectVx.iDrv.Firmware + "\n"
                + "Specification: " + Base.GlobalProjectVx.iDrv.Specification;
            StreamWriter infoFile2 = new StreamWriter(hssrInfo);
            infoFile2.Write(InfoStringCollection);
            infoFile2.Close();


            
            #endregion
                
            
            Thread.Sleep(1);
            #region Collect info ownStations
            infoFile = new StreamWriter(ownStations);
            infoFile.Write("DNLE-Connected: " + Base.Config.DNLELic.ToString() + "\n DNLE-Own: " + Base.Config.LanStation.ToString() +
                "\n DNLE-XP-Connected: " + Base.Config.DNLEXPLic.ToString() + "\n DNLE-XP-Own: " + Base.Config.LanStationXP.ToString() +
                "\n Server-View: " + Base.Config.ServerView.ToString());
            infoFile.Close();
            #endregion

            Thread.Sleep(1);
            #region Collect info project info
            infoFile = new StreamWriter(projectInfo);

            // Without an open project the file stays empty.
            if (Base.Project != null) {
            // Fallbacks when the location matches none of the three checked values: "localhost"
            // for the database, "unknown" for the keyboard.
            String dbLocation = "localhost";
            String keyLocation = "unknown";

            if (TORBENIX.Base.Project.DatabaseLocation == TORBENIX.Database.Location.database)
                dbLocation = "database";
            else if (TORBENIX.Base.Project.DatabaseLocation == TORBENIX.Database.Location.localHDD)
                dbLocation = "localHDD";
            else if (TORBENIX.Base.Project.DatabaseLocation == TORBENIX.Database.Location.file)
                dbLocation = "file";

            if (TORBENIX.Base.Project.KeyboardLocation == TORBENIX.Database.Location.database)
                keyLocation = "database";
            else if (TORBENIX.Base.Project.KeyboardLocation == TORBENIX.Database.Location.localHDD)
                keyLocation = "localHDD";
            else if (TORBENIX.Base.Project.KeyboardLocation == TORBENIX.Database.Location.file)
                keyLocation = "file";

            infoFile.Write("Project: " + Base.Project.Name + "\n Language: " + Base.Project.Language +
                "\n Database-Location: " + dbLocation + "\n Keyboard-Location: " + keyLocation);
            }
            infoFile.Close();
            #endregion

            Thread.Sleep(1);
            #region collect info sysInfo
            infoFile = new StreamWriter(sysInfo);
            try
            {
                // VerifiedByCustomer is true after the device page's CollectInput; otherwise the
                // driver's name and manufacturer are written with firmware and model "n.a.".
                if (this.Info.VerifiedByCustomer == false)
                {
                    var model = "n.a.";
                    var title = Base.GlobalProjectVx.iDrv.DeviceName;
                    var version = "n.a.";
                    var manufacturer = Base.GlobalProjectVx.iDrv.Manufacturer;
                    var specification = string.Empty;
                    var generalSpec = Base.GlobalProjectVx.iDrv.Specification;

                    // For a specification "MPEG Version 2, RAM Size 64MB" the split on "RAM Size"
                    // gives parts[1] = " 64MB"; the marker itself is dropped, and with a second
                    // marker only the text between the first two is kept. Without both markers the
                    // specification stays empty.
                    if (generalSpec.Contains("MPEG Version") && generalSpec.Contains("RAM Size"))
                    {
                        var parts = generalSpec.Split(new[] { "RAM Size" }, StringSplitOptions.None);
                        specification = parts[1];
                    }

                    infoFile.Write("Title: " + title + "\nManufacturer: " + manufacturer + "\nFirmware: " + version + "\nModel: " + model + "\n" + specification);
                }
                else
                {
                    // The customer's values from InfoDevice, with the additional info as the last
                    // line.
                    infoFile.Write("Title: " + this.Info.InfoDevice.DeviceName + "\nManufacturer: " + this.Info.InfoDevice.Manufacturer + "\nFirmware: " + this.Info.InfoDevice.Firmware + "\nModel: " + this.Info.InfoDevice.Model + " \n" + this.Info.InfoDevice.AdditionalDeviceInfo);
                }
            }
            catch (Exception e1)
            {
                Base.Log.Debug("Error:" + e1.StackTrace, NamedLog.DebugInfo.Support);
            }
            infoFile.Close();
            #endregion

            Thread.Sleep(1);
            #region collect info hardwareName
            infoFile = new StreamWriter(hardwareName);
            try
            {
                string regLocation = "";
                string keyPath = "";
                Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey key;
                // Each value in the video device map except MaxObjectNumber holds a registry path;
                // it is cut from its first "Control", prefixed, stripped of its last segment and
                // opened.
                key = localMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\VIDEO");
                string[] valueNames = key.GetValueNames();
                for (int i = 0; i < valueNames.GetLength(0); i++)
                {
                    if (valueNames[i] != "MaxObjectNumber")
                    {
                        regLocation = key.GetValue(valueNames[i]).ToString();
                        keyPath = regLocation.Substring(regLocation.IndexOf(@"Control"));
                        keyPath = @"HKEY_LOCAL_MACHINE\System" + keyPath;
                        keyPath = keyPath.Substring(0, keyPath.LastIndexOf("\\"));

                        // Substring(19) cuts the 19-character "HKEY_LOCAL_MACHINE\" prefix, since
                        // OpenSubKey is relative to LocalMachine. Each key is closed before the next opens.
                        key.Close();
                        key = localMachine.OpenSubKey(keyPath.Substring(19));

                        // The sentinel default means a missing value writes nothing, so each
                        // adapter gives zero to four lines.
                        Object value = key.GetValue("HardwareInformation.ChipInfo", "No_Value_Found");
                        if (!(value.Equals("No_Value_Found")))
                        {
                            infoFile.Write("ChipInfo:" + value.ToString() + "\n");
                        }

                        value = key.GetValue("HardwareInformation.AdapterString", "No_Value_Found");
                        if (!(value.Equals("No_Value_Found")))
                        {
                            infoFile.Write("AdapterString:" + value.ToString() + "\n");
                        }

                        value = key.GetValue("HardwareInformation.BiosString", "No_Value_Found");
                        if (!(value.Equals("No_Value_Found")))
                        {
                            infoFile.Write("BiosString:" + value.ToString() + "\n");
                        }

                        value = key.GetValue("HardwareInformation.ChipType", "No_Value_Found");
                        if (!(value.Equals("No_Value_Found")))
                        {
                            infoFile.Write("ChipType:" + value.ToString() + "\n");
                        }

                        // Back to the video map for the next adapter.
                        key.Close();
                        key = localMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\VIDEO");
                    }
                }
                key.Close();
            }
            catch (Exception e1)
            {
                // Any exception, including one from a key that opened as null, is logged; the file
                // keeps the lines written before it.
                Base.Log.Debug("Error:" + e1.StackTrace, NamedLog.DebugInfo.Support);
            }
            infoFile.Close();
            #endregion


            t2 = sw.Elapsed;

            t3 = t2 - t1;
            // Logs the elapsed time of the sections above, the archive work excluded.
            Base.Log.Debug("Supportime sysInfo:" + t3, NamedLog.DebugInfo.Support);

            // The files go into the package under "sysinfo", without their GUID prefix.
            foreach (var file in new[] { SysInfoFilePath, connectedDevices, sync3, hardware, ownStations, projectInfo, sysInfo, hardwareName, devFindName, hssrInfo })
                AddFile(ZipStorer.Compression.Deflate, file, "sysinfo", System.Text.RegularExpressions.Regex.Replace(Path.GetFileName(file), "^[0-9a-f-]{36}", ""));

            sw.Reset();
        }

        /// <summary>
        /// Collects the a screenshot.
        /// </summary>
        internal void CollectScreenshot()
        {
            NamedLog.WriteToDebugLog("Sreenshot_start;timestamp: " + DateTime.Now.ToString("o"));

            Thread.Sleep(300);
            Base.Log.Debug("Taking a screenshot.", NamedLog.DebugInfo.Support);
            // The image is disposed once saved; the PNG on disk is then added at the archive root
            // as "screenshot.png", through ZIP directly rather than the existence-checking helper.
            using (var screenshot = XMenu2.XMenu.TakeScreenshot())
            {
                screenshot.Save(ScreenshotFilePath);
            }

            ZIP.AddFile(ZipStorer.Compression.Deflate, ScreenshotFilePath, "screenshot.png", "");

            NamedLog.WriteToDebugLog("Screenshot_end;timestamp: " + DateTime.Now.ToString("o"));

        }

        /// <summary>
        /// Collects the menufiles
        /// </summary>
        internal void CollectMenufiles(Project project)
        {
            NamedLog.WriteToDebugLog("Menufiles_start;timestamp: " + DateTime.Now.ToString("o"));

            Thread.Sleep(300);
            Base.Log.Debug("Collecting Menu configuration files.", NamedLog.DebugInfo.Support);

            // With UserRoot false the shared menu base config is added as the project name plus
            // ".menu_base.xml".
            if (Base.Config.UserRoot == false)
            { 

                var menuPath = Base.ProjectListPath + "MENUConfig.config";
                if (File.Exists(menuPath))
                {
                    ZIP.AddFile(ZipStorer.Compression.Deflate, menuPath, project.Name + ".menu_base.xml", "");
                }
            }


            FileInfo menuInfo;
            var pathDir = Base.ProjectMenusPath(project);
            var di = new DirectoryInfo(pathDir);
            // Each Menu*.xml in the project's menu folder is added as project name, a dot and file
            // name, for example "Hall.Menu1.xml"; the folder must exist, as GetFiles throws
            // otherwise.
            var fis = di.GetFiles("Menu*.xml");
            if (fis.Length > 0)
            {
                foreach (var fi in fis)
                {
                    menuInfo = fi;
                    if (menuInfo != null)
                    {
                        ZIP.AddFile(ZipStorer.Compression.Deflate, pathDir + menuInfo.Name, project.Name + "." + menuInfo.Name, "");
                    }
                }
            }

            NamedLog.WriteToDebugLog("Menufiles_end;timestamp: " + DateTime.Now.ToString("o"));


        }

        /// <summary>
        /// Collects the both logfiles
        /// </summary>
        internal void CollectLogfiles()
        {
            NamedLog.WriteToDebugLog("LogFiles_start;timestamp: " + DateTime.Now.ToString("o"));

            Thread.Sleep(300);
            Base.Log.Debug("Collecting logfiles.");

            // The error log is there only after an error: AddFile skips a missing file.
            AddFile(ZipStorer.Compression.Deflate, Base.Config.DebugLog, "log_DVRStation.log");
            // Both logs go to the archive root under fixed names.
            AddFile(ZipStorer.Compression.Deflate, Base.Config.ErrorLog, "log_DVRStation_Error.log");

            NamedLog.WriteToDebugLog("LogFiles_end;timestamp: " + DateTime.Now.ToString("o"));

        }

        /// <summary>
        /// Collects the project files
        /// </summary>
        internal void CollectProjectFiles(Project project)
        {
            Thread.Sleep(300);
            Base.Log.Debug("Collecting project files.");




            var projectPagesPath = Base.ProjectThumbsPath(project);
            DirectoryInfo diTmb = new DirectoryInfo(projectPagesPath);
            FileInfo[] thumbInfo = null;
            try
            {
                // The first *.jpg found is added as the project name plus its extension, for
                // example "Hall.jpg"; an empty folder makes thumbInfo[0] throw
                // IndexOutOfRangeException, which is logged, and collection goes on.
                thumbInfo = diTmb.GetFiles("*.jpg");
                AddFile(ZipStorer.Compression.Deflate, projectPagesPath + thumbInfo[0].Name, project.Name + thumbInfo[0].Extension);
            }
            catch (IndexOutOfRangeException e1)
            {
                Base.Log.Debug("File doesn't exist!:" + e1.StackTrace);
            }
            // This program keeps a project in its .prj file (the device product in a database).
            AddFile(ZipStorer.Compression.Deflate, project.File.FullName, project.File.Name);
            try
            {
	            // This value names the database file, which is the value followed by ".mdb" inside
	            // a Databases folder.
	            var project_id = Base.GetProjJob(project.Name);
	            
                var projectBinPath = Base.ProjectPath(project);

                bool fileSaved = true;

                // The share credentials come from this DatabaseIni.
                DatabaseIni dbIni = new DatabaseIni();

                    // The database is read over a network share only when it lives in a file and
                    // the project's master IP differs from this station's IP; a failed share
                    // connection adds no database.
                    bool isUNC = project.DatabaseLocation == Database.Location.file &&
                                 !project.MasterIP.Equals(Base.Config.IP);

                if (isUNC)
                {
                    if (Network.ConnectToUNC(project.BaseFolder, dbIni.Username(), dbIni.Password()))
                    {
                        // SaveProjectFile's result gates the entry; the copy read back is
                        // TemporaryFolder + "SupportRequest\project.mdb", stored as the project
                        // name plus ".mdb".
                        fileSaved = SaveProjectFile(project.BaseFolder + @"\Databases\" + project_id + ".mdb", @"SupportRequest\project.mdb");
                        if (fileSaved)
                        {
                            AddFile(ZipStorer.Compression.Deflate, TemporaryFolder + @"SupportRequest\project.mdb", project.Name + ".mdb");
                        }
                    }
                }
                else
                {
                    // Here the path is projectBinPath followed directly by "Databases\", with no
                    // separator inserted, unlike the share path's "\Databases\".
                    fileSaved = SaveProjectFile(projectBinPath + @"Databases\" + project_id + ".mdb", @"SupportRequest\project.mdb");
                    if (fileSaved)
                    {
                        AddFile(ZipStorer.Compression.Deflate, TemporaryFolder + @"SupportRequest\project.mdb", project.Name + ".mdb");
                    }
                }
            }
            catch
            {
                // Any failure in the database part, of any type, is logged with code 2049 and
                // swallowed; the thumbnail and .prj already added stay in the package.
                Base.Log.Debug(Base.Lang.InsertReplacers("PROJECTS_CASTVISIT_ERROR_CODE") + " {2049}: " + Base.Lang.InsertReplacers("PROJECTS_CASTVISIT_ERROR_MESSAGE"));
            }
        }

        /// <summary>
        /// Collects the config file.
        /// </summary>
        internal void CollectConfigFile()
        {
            NamedLog.WriteToDebugLog("ConfigFile_start;timestamp: " + DateTime.Now.ToString("o"));

            Base.Log.Debug("Collecting config file.");

            if (Base.Config.UserRoot == false)
            { 

	            // Every "Projects" in the root path is removed before "HauptDaten.Ini" is
	            // appended; the entry is named after Base.Project, so an open project is needed
	            // when this file exists.
	            var configFileName = Base.GlobalRootPath.Replace("Projects", "") + "HauptDaten.Ini";
	            if (File.Exists(configFileName))
	            {
	                ZIP.AddFile(ZipStorer.Compression.Deflate, configFileName, Base.Project.Name + ".ini", "");
	            }
            }
            
            // Projects.xml goes in at the root under its own name whenever it exists, whatever
            // UserRoot is.
            var projectFiles = Base.ProjectListPath + "Projects.xml";
            if (File.Exists(projectFiles))
            {
                ZIP.AddFile(ZipStorer.Compression.Deflate, projectFiles, "Projects.xml", "");
            }

            NamedLog.WriteToDebugLog("ConfigFile_end;timestamp: " + DateTime.Now.ToString("o"));


        }


        /// <summary>
        /// Collects the support info.
        /// </summary>
        internal void CollectSupportInfo()
        {
            NamedLog.WriteToDebugLog("SupportInfo_start;timestamp: " + DateTime.Now.ToString("o"));


            Thread.Sleep(300);
            Base.Log.Debug("Collecting support request xml file."  , NamedLog.DebugInfo.Support);
            // The XML file is created or emptied, then written from Info; its entry
            // "supportRequest.sui" is the one Load extracts and deserializes.
            File.Create(SupportRequestFilePath).Close();
            LocalXmlSerializer.Save(typeof(SupportInfo), Info, SupportRequestFilePath);


            ZIP.AddFile(ZipStorer.Compression.Deflate, SupportRequestFilePath, "supportRequest.sui", "");

            NamedLog.WriteToDebugLog("SupportInfo_end;timestamp: " + DateTime.Now.ToString("o"));

        }

        /// <summary>
        /// Collects the sample file.
        /// </summary>
        /// <param name="track">The track.</param>
        /// <param name="position">The position.</param>
        /// <param name="size">The size.</param>
        internal void CollectSampleFile(VideoTrack track, long position, int size)
        {
            // A null track adds nothing.
            if (track != null)
            {
                CollectSampleFile(track.FilePath, position, size);
            }
        }

        /// <summary>
        /// Collects the sample file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="position">The position.</param>
        /// <param name="size">The size.</param>
        internal void CollectSampleFile(string filePath, long position, int size)
        {
            // Three cases: no source path adds Info.SampleFilePath as it is; a position of 0 or
            // more with a positive size cuts a sample into Info.SampleFilePath and adds that;
            // anything else, such as position -1 or size 0, adds the whole source file. All are
            // stored uncompressed under their file name.
            if (string.IsNullOrEmpty(filePath))
            {
                ZIP.AddFile(ZipStorer.Compression.Store, Info.SampleFilePath, Path.GetFileName(Info.SampleFilePath), "");
            }
            else if (position >= 0 && size > 0)
            {

                SampleVideoFile.CreateSampleVideoFile(position, size, filePath, Info.SampleFilePath);

                ZIP.AddFile(ZipStorer.Compression.Store, Info.SampleFilePath, Path.GetFileName(Info.SampleFilePath), "");

            }
            else
            {
                ZIP.AddFile(ZipStorer.Compression.Store, filePath, Path.GetFileName(filePath), "");
            }
        }

        /// <summary>
        /// Gets the header from file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="headerFileName">Name of the header file.</param>
        /// <returns></returns>
        internal string GetHeaderFromFile(string filePath, string headerFileName)
        {
            // 1 MiB is 1,048,576 bytes; a smaller file is read whole, so a 300,000-byte file gives
            // a 300,000-byte header.
            int readSize = 1024 * 1024; // 1 MByte

            FileInfo file = new FileInfo(filePath);

            if (readSize > file.Length)
                readSize = (int)file.Length;

            byte[] buffer = new byte[readSize];
            // The copy is written into TemporaryFolder, so Open must have run first.
            String path = TemporaryFolder + headerFileName;

            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                // CreateNew throws if the target already exists, so each header name works once
                // per temporary folder; the source is opened with FileShare.ReadWrite so a file
                // still being written can be read.
                using (FileStream fs_out = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.Read))
                {
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Read(buffer, 0, readSize);
                    fs_out.Write(buffer, 0, readSize);
                    fs_out.Close();
                }
                fs.Close();
            }

            return path;
        }

        /// <summary>
        /// Gets the footer from file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="footerFileName">Name of the footer file.</param>
        /// <returns></returns>
        internal string GetFooterFromFile(string filePath, string footerFileName)
        {
            int readSize = 1024 * 1024;

            FileInfo file = new FileInfo(filePath);

            if (readSize > file.Length)
                readSize = (int)file.Length;

            byte[] buffer = new byte[readSize];
            long position;
            String path = TemporaryFolder + footerFileName;

            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (FileStream fs_out = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.Read))
                {
                    // Starts readSize bytes before the end: a 5,000,000-byte file gives position
                    // 3,951,424, and a file under 1 MiB gives 0, the whole file.
                    position = file.Length - readSize;
                    fs.Seek(position, SeekOrigin.Begin);
                    fs.Read(buffer, 0, readSize);
                    fs_out.Write(buffer, 0, readSize);
                    fs_out.Close();
                }
                fs.Close();
            }

            return path;
        }

        /// <summary>
        /// Collects the device files.
        /// </summary>
        /// <param name="videoTrack">The video track.</param>
        /// <param name="size">The size.</param>
        internal void CollectDeviceFiles(VideoTrack videoTrack, int size)
        {
            // A null track adds nothing.
            if (videoTrack != null)
            {
                CollectDeviceFiles(videoTrack.FilePath, size);
            }
        }

        /// <summary>
        /// Collects the device files.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="size">The size.</param>
        internal void CollectDeviceFiles(string filePath, int size)
        {
            // An empty path adds Info.SampleFilePath instead; either file is stored uncompressed
            // under its file name.
            if (string.IsNullOrEmpty(filePath))
            {
                ZIP.AddFile(ZipStorer.Compression.Store, Info.SampleFilePath, Path.GetFileName(Info.SampleFilePath), "");
            }
            else
            {
                ZIP.AddFile(ZipStorer.Compression.Store, filePath, Path.GetFileName(filePath), "");
            }
        }

        /// <summary>
        /// Collects the device files.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="size">The size.</param>
        /// <param name="filePathSecondSegment">The file path second segment.</param>
        /// <param name="filePathLastSegment">The file path last segment.</param>
        internal void CollectDeviceFiles(String filePath, int size, String filePathSecondSegment, String filePathLastSegment)
        {
            // Add file at very specific position
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // Generate a filePath for the device file from offset of 0 until configValue
                BinaryFileSplit(fs, new FileInfo(filePath), 0, size, TemporaryFolder + @"deviceFileSegment1.mxf");
            }

            // The segment enters the package only when no second segment path is given; otherwise
            // it stays in the temporary folder.
            if (filePathSecondSegment == null)
            {
                // Add the first segment
                ZIP.AddFile(ZipStorer.Compression.Store, TemporaryFolder + @"deviceFileSegment1.mxf",
                            Path.GetFileName(TemporaryFolder + @"deviceFileSegment1.mxf"), "");
            }
        }
        #endregion

        #region helper methods

        /// <summary>
        /// Adds the file.
        /// </summary>
        /// <param name="compression">The compression.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="fileNameInZip">The entry's name in the archive.</param>
        private void AddFile(ZipStorer.Compression compression, String filePath, String fileNameInZip)
        {
            // The log line is written even for a missing file; only an existing file becomes an
            // entry, at the archive root.
            Base.Log.Debug("File added: " + filePath + " Compression: " + compression);
            if (File.Exists(filePath))
            {
                ZIP.AddFile(compression, filePath, fileNameInZip, "");
            }
        }

        /// <summary>
        /// Adds the file.
        /// </summary>
        /// <param name="compression">The compression.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="zipFolder">The zip folder.</param>
        /// <param name="fileNameInZip">The entry's name in the folder.</param>
        private void AddFile(ZipStorer.Compression compression, String filePath, String zipFolder, String fileNameInZip)
        {
            Base.Log.Debug("File added: " + filePath + " Compression: " + compression);
            if (File.Exists(filePath))
            {
                // The entry is folder and name joined by a backslash, for example
                // "sysinfo\sysInfoHardware.txt".
                ZIP.AddFile(compression, filePath, zipFolder + "\\" + fileNameInZip, "");
            }
        }
        #endregion

        #region support upload methods
        internal bool UploadSupportRequest()
        {
            // Set before the attempt so it holds the not-sent text after a false result; an
            // exception appends its message after a blank line. On success the text stays too, so
            // it is meaningful only after false.
            LastError = HS.Services.Language.GetString("V.Support.Request.Transfer.Error.NotSent");
            try
            {
                // Sends the package at SupportFilePath, with the uploader's progress routed
                // through OnFtp_Progress.
                return TORBENIX.Support.Request.SupportUploader.UploadSupportInfo(SupportFilePath, OnFtp_Progress, true, false);
            }
            catch (Exception e)
            {
                LastError += "\n\n" + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Ons the FTP progress.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="progress">The progress.</param>
        private void OnFtp_Progress(object sender, int progress)
        {
            // Passes the uploader's value on unchanged to Progress subscribers.
            RaiseProgress(progress);
        }

        internal bool IsCancelled { get; set; }

        internal delegate void ProgressHandler(object sender, int progress);

        internal event ProgressHandler Progress;

        internal void RaiseProgress(int progress)
        {
            // With no subscribers the value is dropped.
            if (Progress != null)
            {
                Progress(this, progress);
            }
        }
        #endregion

        #region support pending request methods
        
        public static bool HasPendingRequest
        {
            get
            {
                // The package of the wizard's request, collected and not sent yet.
                return File.Exists(SupportForm.SupportHelper.SupportFilePath);
            }
        }

        public static void RemovePendingRequest()
        {
            // The package and the saved request beside it; File.Delete does not throw when a file is absent.
            File.Delete(SupportForm.SupportHelper.SupportFilePath);
            // For "Support__T1_S7_ID(42).hss" the second file is "Support__T1_S7_ID(42).xml".
            File.Delete(Path.ChangeExtension(SupportForm.SupportHelper.SupportFilePath, ".xml"));
        }
        #endregion

        #endregion
    }
}
