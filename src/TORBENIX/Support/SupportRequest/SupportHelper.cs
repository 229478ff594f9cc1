using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Helper;
using DVR.Exceptions;
using DVR.Languages;
using TORBENIX.Projects;
using DVR.Helper;
using DVR.Conversion;
using Microsoft.Win32.SafeHandles;
using System.Security.Permissions;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>
    /// Helper class for Support Request
    /// </summary>
    public partial class SupportHelper
    {
        /// <summary>
        /// The zip archive being built or read. It is null until Open or Load and again after
        /// Close, and AddFile silently does nothing while it is null.
        /// </summary>
        ZipStorer _zip;

        #region members
        SupportInfo _info = null;
        /// <summary>
        /// The request id is reset to 0 by Close and set from the file name by Load.
        /// </summary>
        long _requestId = 0; // 0 means no request id is available
        #endregion

        internal static string SupportFilePattern
        {
            // This is a file search pattern with a trailing wildcard, so it matches every support
            // zip of this product in the data folder, whatever ids follow ".support".
            get { return ProductInformation.Name.Replace(" ", "").ToLower() + ".support*.zip"; }
        }

        public static string SupportFilePathTemp
        {
            // The temporary archive is named with both ids set to 0, so it does not belong to any
            // specific request yet.
            get { return Path.Combine(ApplicationDirectories.Data, CreateZipName(0, 0)); }
        }

        public string SupportFilePath
        {
            // This reads _info, so it needs a prior Open or a non-null Info, otherwise it throws
            // NullReferenceException.
            get { return Path.Combine(ApplicationDirectories.Data, CreateZipName(_info.UserID, _info.RequestId)); }
        }

        internal static string TemporaryFolder
        {
            get { return Path.Combine(SettingsHelper.Path.Application, _SUPPORTPATH); }
        }
        #region file paths

        internal static string SysInfoFilePath
        {
            get { return Path.Combine(TemporaryFolder, _SYSINFOFILE); }
        }

        internal static string SupportRequestFilePath
        {
            get { return Path.Combine(TemporaryFolder, _SYSINFOPATH); }
        }
        #endregion

        internal static string ScreenshotFilePath
        {
            get { return Path.Combine(TemporaryFolder, _SCREENSHOTFILE); }
        }

        internal static string FiltergraphFilePath
        {
            get { return Path.Combine(TemporaryFolder, _FILTERFILE); }
        }
        #region members
        internal ZipStorer ZIP
        {
            get { return _zip; }
            set { _zip = value; }
        }

        /// <summary>
        /// Gets or sets the Support Info. 
        /// </summary>
        internal SupportInfo Info
        {
            get { return _info; }
            set { _info = value; }
        }

        /// <summary>
        /// Gets or sets the request id. If no request id is defined 0 is returned
        /// </summary>
        internal long RequestId
        {
            get { return _requestId; }
            set { _requestId = value; }
        }
        #endregion

        #region methods

        /// <summary>
        /// Starts a new archive at the temporary path and adds the prepared support files to it.
        /// Any archive already open is closed first, which also resets RequestId to 0.
        /// </summary>
        internal void Open(SupportInfo info)
        {
            Close();

            _info = info;
            String filepath = SupportFilePathTemp;
            _zip = ZipStorer.Create(filepath, String.Empty);
            CollectSupportInfo();
        }

        /// <summary>
        /// Reads the SupportInfo stored in the last support zip that Directory.GetFiles returns. It
        /// returns null when there is no zip or no info entry. The ids are taken from the file
        /// name, not from the XML.
        /// </summary>
        internal SupportInfo Load()
        {
            String[] filenames = Directory.GetFiles(ApplicationDirectories.Data, SupportFilePattern);
            if (filenames.Length == 0)
                return null;

            // Directory.GetFiles does not guarantee any order, so the "last" file is the last one
            // listed, not necessarily the newest.
            String filepath = filenames[filenames.Length - 1];
            if (filepath == null)
                return null;

            // Remembers whether an archive was already open. Only an archive opened here is closed
            // again below.
            ZipStorer _info_zip = _zip;
            if (_info_zip == null)
                _zip = ZipStorer.Open(filepath, FileAccess.Read);
            // An older entry name, "System.xml", is extracted first, but only when no extracted
            // info file exists yet.
            if (!File.Exists(SysInfoFilePath) && _zip.FileExists("System.xml"))
                _zip.ExtractFile("System.xml", SysInfoFilePath);
            bool hasInfo = _zip.FileExists(_SYSINFOFILE);
            if (hasInfo)
                _zip.ExtractFile(_SYSINFOFILE, SysInfoFilePath);

            // An archive opened here is closed and let go, also when it has no info entry.
            if (_info_zip == null)
            {
                _zip.Close();
                _zip = null;
            }
            if (!hasInfo)
                return null;

            SupportInfo info;
            using (XmlReader reader = XmlReader.Create(SysInfoFilePath))
                info = new XmlSerializer(typeof(SupportInfo)).Deserialize(reader) as SupportInfo;
            if (info != null)
            {
                UInt32 fid = 0;
                UInt32 uid = 0;
                // The four characters after the '.' before ".zip" are parsed as the request id, and
                // the next four as the user id. Example: "...support.00120034.zip" gives 12 and 34.
                // A failed parse leaves 0.
                string ids = Path.GetFileNameWithoutExtension(filepath);
                uint.TryParse(ids.Substring(ids.LastIndexOf('.') + 1, 4), out fid);
                uint.TryParse(ids.Substring(ids.LastIndexOf('.') + 5, 4), out uid);
                info.RequestId = fid;
                info.UserID = (int)uid;
                _requestId = info.RequestId;
            }
            return info;
        }

        internal void Close()
        {
            if (_zip != null)
                _zip.Close();
            _zip = null;
            _requestId = 0;
        }

        #region collecting data

        /// <summary>
        /// Collect system information like hardware and software.
        /// All informations are collected totally in one instance.
        /// </summary>
        internal void CollectSystemInformation()
        {
            // The request's data (SupportInfo, read back by Load) and the summary of this system.
            using (StreamWriter writer = new StreamWriter(SysInfoFilePath))
                new XmlSerializer(typeof(SupportInfo)).Serialize(writer, _info);
            using (StreamWriter writer = new StreamWriter(SupportRequestFilePath))
                writer.Write(SystemSummary());
        }

        /// <summary>
        /// Copies the screen area of the main form, starting at the desktop origin, into a bitmap
        /// at ScreenshotFilePath. The file is only written here; it is added to the archive by
        /// CollectSupportInfo.
        /// </summary>
        internal void CollectScreenshot()
        {
            ApplicationHelper.DoMouseWheels();
            System.Drawing.Size _size = Screen.FromControl(TORBENIX.Gui.UiService.MainForm).Bounds.Size;
            using (System.Drawing.Bitmap _printscreen = new System.Drawing.Bitmap(_size.Width, _size.Height))
            using (var _graphics = System.Drawing.Graphics.FromImage(_printscreen))
            {
                _graphics.CopyFromScreen(Screen.FromControl(TORBENIX.Gui.UiService.MainForm).Bounds.Location, System.Drawing.Point.Empty, _size);
                _printscreen.Save(SupportHelper.ScreenshotFilePath);
            }
        }

        /// <summary>
        /// Adds every file in the log folder to the archive under "logfiles". A missing file is
        /// reported to the user and the loop moves on to the next file.
        /// </summary>
        internal void CollectLogfiles()
        {
            String[] _logfiles = Directory.GetFiles(Path.Combine(SettingsHelper.Path.Data, SettingsHelper.GetString(Settings.PathAppLogFiles)));

            string tempLogFolder = Path.Combine(SettingsHelper.Path.Application, _SUPPORTPATH + @"\Logs");
            if (!Directory.Exists(tempLogFolder))
                Directory.CreateDirectory(tempLogFolder);

            foreach (String filename in _logfiles)
            {
                try
                {
                    AddFile(ZipStorer.Compression.Deflate, filename, "logfiles", "collecting log file");
                    AddFile(ZipStorer.Compression.Deflate, filename, tempLogFolder, "caching collected log file");
                }
                catch (FileNotFoundException fe)
                {
                    ExceptionHandler.ShowFileNotFoundException(fe);
                }
            }
        }

        internal void CollectProjectFiles(Project project)
        {
            string tempProjectFolder = Path.Combine(SettingsHelper.Path.Application, _SUPPORTPATH + @"\Project");
            if (!Directory.Exists(tempProjectFolder))
                Directory.CreateDirectory(tempProjectFolder);

            // The project file and the ".dvrsln" file next to it with the project's name are each
            // added under "Project" and copied into the cache folder.
            AddFile(ZipStorer.Compression.Deflate, project.File.FullName, "Project", "collecting project file");
            AddFile(ZipStorer.Compression.Deflate, project.File.FullName, tempProjectFolder, "caching collected project file");
            AddFile(ZipStorer.Compression.Deflate, Path.Combine(project.File.DirectoryName, project.Name + ".dvrsln"), "Project", "collecting solution file");
            AddFile(ZipStorer.Compression.Deflate, Path.Combine(project.File.DirectoryName, project.Name + ".dvrsln"), tempProjectFolder, "caching collected solution file");
        }

        internal void CollectConfigFile()
        {
            AddFile(ZipStorer.Compression.Deflate, SettingsHelper.Path.Data + @"\settings.xml", "settings");
        }

        /// <summary>
        /// Called by Open right after the archive is created, so these files must be written before
        /// Open is called. Text files are stored uncompressed; images and graphs are deflated.
        /// </summary>
        internal void CollectSupportInfo()
        {
            AddFile(ZipStorer.Compression.Store, SysInfoFilePath, "information about your system");
            AddFile(ZipStorer.Compression.Store, SupportRequestFilePath, "all necessary technical information");
            AddFile(ZipStorer.Compression.Deflate, ScreenshotFilePath, "bitmap of your desktop");
            AddFile(ZipStorer.Compression.Deflate, FiltergraphFilePath, "DirectShow Graph that failed");
        }

        /// <summary>
        /// Cuts 'size' bytes starting at 'position' out of the track's source file, plus a lead-in
        /// before it, and adds them as a sample. The temporary copy is always deleted afterwards.
        /// </summary>
        internal void CollectSampleFile(VideoTrack track, long position, int size)
        {
            string sample = "sample_" + track.FileName;

            string p = Path.Combine(TemporaryFolder, sample);

            // The streams are closed also when the copy fails, before the copy is deleted.
            FileStream fs_src = null, fs_dst = null;
            try
            {
                fs_src = File.OpenRead(track.FilePath);
                fs_dst = new FileStream(p, FileMode.Create, FileAccess.Write);

                // The buffer has 5*1024 spare bytes, which is more than the 5*512 lead-in added
                // below.
                byte[] buffer = new byte[size + 5 * 1024];

                // Example: position 10000 with size 4000 reads 6560 bytes starting at 7440. A
                // position under 2560 starts at 0 but still reads size+2560 bytes.
                long source_pos = position - 5 * 512; // 5 retro-KB to make shure all codecs have a valid start
                int source_size = size + 5 * 512;

                if (source_pos < 0)
                    source_pos = 0;
                else
                {
                    // The read is trimmed at the end of the file only when the start was not
                    // clamped to 0.
                    if (source_size + source_pos > fs_src.Length)
                        source_size = (int)fs_src.Length - (int)source_pos;
                }

                fs_src.Seek(source_pos, SeekOrigin.Begin);
                int b = fs_src.Read(buffer, 0, source_size);

                fs_dst.Write(buffer, 0, b);

                fs_src.Close();
                fs_dst.Close();

                AddFile(ZipStorer.Compression.Store, p, "sample file");
                AddFile(ZipStorer.Compression.Store, p, TemporaryFolder, "caching sample file");

            }
            catch (Exception e)
            {
                MessageDialog.Show(
                    "Unable to create the sample file.",
                    "Error Reporting",
                    DialogType.Warning,
                    e,
                    ReportResult.No);
            }
            finally
            {
                fs_src?.Close();
                fs_dst?.Close();
                if (File.Exists(p))
                    File.Delete(p);
            }
        }

        /// <summary>
        /// Same as the VideoTrack overload, but it reads from a file path.
        /// </summary>
        internal void CollectSampleFile(string filePath, long position, int size)
        {
            string sample = "sample_" + Path.GetFileName(filePath);

            string p = Path.Combine(TemporaryFolder, sample);

            // The streams are closed also when the copy fails, before the copy is deleted.
            FileStream fs_src = null, fs_dst = null;
            try
            {
                fs_src = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                fs_dst = new FileStream(p, FileMode.Create, FileAccess.Write);

                byte[] buffer = new byte[size + 5 * 1024];

                long source_pos = position - 5 * 512; // 5 retro-KB to make shure all codecs have a valid start
                int source_size = size + 5 * 512;

                if (source_pos < 0)
                    source_pos = 0;
                else
                {
                    if (source_size + source_pos > fs_src.Length)
                        source_size = (int)fs_src.Length - (int)source_pos;
                }

                fs_src.Seek(source_pos, SeekOrigin.Begin);
                int b = fs_src.Read(buffer, 0, source_size);

                fs_dst.Write(buffer, 0, b);

                fs_src.Close();
                fs_dst.Close();

                AddFile(ZipStorer.Compression.Store, p, "sample file");
                AddFile(ZipStorer.Compression.Store, p, TemporaryFolder, "caching sample file");

            }
            catch (Exception e)
            {
                MessageDialog.Show(
                    "Unable to create the sample file.",
                    "Error Reporting",
                    DialogType.Warning,
                    e,
                    ReportResult.No);
            }
            finally
            {
                fs_src?.Close();
                fs_dst?.Close();
                if (File.Exists(p))
                    File.Delete(p);
            }
        }

        /// <summary>
        /// Copies the four IFO and BUP variants of the track into the temp folder and adds each to
        /// the archive. The 'size' parameter is not used. The IFO and BUP files are copied whole;
        /// the VTS files always produce 128 KB, padded with zeros if the source is shorter.
        /// </summary>
        internal void CollectDeviceFiles(VideoTrack videoTrack, int size)
        {
            string device_IFO_Name = "DEVICE_IFO_" + videoTrack.FileName;
            string device_IFO_Path = Path.Combine(TemporaryFolder, device_IFO_Name);

            string device_BUP_Name = "DEVICE_BUP_" + videoTrack.FileName;
            string device_BUP_Path = Path.Combine(TemporaryFolder, device_BUP_Name);

            string device_VTS_IFO_Name = "DEVICE_VTS_IFO_" + videoTrack.FileName;
            string device_VTS_IFO_Path = Path.Combine(TemporaryFolder, device_VTS_IFO_Name);

            string device_VTS_BUP_Name = "DEVICE_VTS_BUP_" + videoTrack.FileName;
            string device_VTS_BUP_Path = Path.Combine(TemporaryFolder, device_VTS_BUP_Name);

            try
            {
                FileStream fs_src_ifo = videoTrack.IFOFileWithoutDeviceEncoding.OpenRead();
                FileStream fs_dst_ifo = new FileStream(device_IFO_Path, FileMode.Create, FileAccess.Write);

                // The cast to int limits a whole-file copy to 2 GB.
                int source_size_ifo = (int)fs_src_ifo.Length;

                byte[] buffer_ifo = new byte[source_size_ifo];

                int b;

                b = fs_src_ifo.Read(buffer_ifo, 0, source_size_ifo);

                fs_dst_ifo.Write(buffer_ifo, 0, source_size_ifo);

                fs_src_ifo.Close();
                fs_dst_ifo.Close();



                FileStream fs_src_bup = videoTrack.BUPFileWithoutDeviceEncoding.OpenRead();
                FileStream fs_dst_bup = new FileStream(device_BUP_Path, FileMode.Create, FileAccess.Write);

                int source_size_bup = (int)fs_src_bup.Length;

                byte[] buffer_bup = new byte[source_size_bup];

                b = fs_src_bup.Read(buffer_bup, 0, source_size_bup);

                fs_dst_bup.Write(buffer_bup, 0, source_size_bup);

                fs_src_bup.Close();
                fs_dst_bup.Close();



                FileStream fs_src_vts_ifo = videoTrack.VTS_IFOFileWithoutDeviceEncoding.OpenRead();
                FileStream fs_dst_vts_ifo = new FileStream(device_VTS_IFO_Path, FileMode.Create, FileAccess.Write);

                int source_size_vts_ifo = 128 * 1024;

                byte[] buffer_vts_ifo = new byte[source_size_vts_ifo];

                b = fs_src_vts_ifo.Read(buffer_vts_ifo, 0, source_size_vts_ifo);

                fs_dst_vts_ifo.Write(buffer_vts_ifo, 0, source_size_vts_ifo);

                fs_src_vts_ifo.Close();
                fs_dst_vts_ifo.Close();



                FileStream fs_src_vts_bup = videoTrack.BUP_VTSFileWithoutDeviceEncoding.OpenRead();
                FileStream fs_dst_vts_bup = new FileStream(device_VTS_BUP_Path, FileMode.Create, FileAccess.Write);

                int source_size_vts_bup = 128 * 1024;

                byte[] buffer_vts_bup = new byte[source_size_vts_bup];

                b = fs_src_vts_bup.Read(buffer_vts_bup, 0, source_size_vts_bup);

                fs_dst_vts_bup.Write(buffer_vts_bup, 0, source_size_vts_bup);

                fs_src_vts_bup.Close();
                fs_dst_vts_bup.Close();




                AddFile(ZipStorer.Compression.Store, device_IFO_Path, "device file");
                AddFile(ZipStorer.Compression.Store, device_IFO_Path, TemporaryFolder, "caching device file");

                AddFile(ZipStorer.Compression.Store, device_BUP_Path, "device file");
                AddFile(ZipStorer.Compression.Store, device_BUP_Path, TemporaryFolder, "caching device file");

                AddFile(ZipStorer.Compression.Store, device_VTS_IFO_Path, "device file");
                AddFile(ZipStorer.Compression.Store, device_VTS_IFO_Path, TemporaryFolder, "caching device file");

                AddFile(ZipStorer.Compression.Store, device_VTS_BUP_Path, "device file");
                AddFile(ZipStorer.Compression.Store, device_VTS_BUP_Path, TemporaryFolder, "caching device file");
            }
            catch (Exception e)
            {
                MessageDialog.Show(
                    "Unable to create the device file.",
                    "Error Reporting",
                    DialogType.Warning,
                    e,
                    ReportResult.No);
            }
            finally
            {
                // The temporary copies are always removed, whether adding them succeeded or
                // failed.
                if (File.Exists(device_IFO_Path))
                    File.Delete(device_IFO_Path);

                if (File.Exists(device_BUP_Path))
                    File.Delete(device_BUP_Path);

                if (File.Exists(device_VTS_IFO_Path))
                    File.Delete(device_VTS_IFO_Path);

                if (File.Exists(device_VTS_BUP_Path))
                    File.Delete(device_VTS_BUP_Path);
            }
        }

        internal void CollectDeviceFiles(string filePath, int size)
        {
            AddFile(ZipStorer.Compression.Store, filePath, "device file");
        }

        private void AddFile(ZipStorer.Compression compression, string filePath, string comment)
        {
            AddFile(compression, filePath, "", comment);
        }

        /// <summary>
        /// The progress is raised as 0 and then 100 for each file. A null archive or null path is
        /// skipped without raising progress, and so is a file that is not there (a filter graph
        /// exists only after a failure). A rooted zipFolder is the disk cache: the file is copied
        /// there instead.
        /// </summary>
        private void AddFile(ZipStorer.Compression compression, string filePath, string zipFolder, string comment)
        {
            if (_zip == null || filePath == null || !File.Exists(filePath))
                return;
            if (filePath.StartsWith(TemporaryFolder) && System.Text.RegularExpressions.Regex.IsMatch(Path.GetFileName(filePath), "^" + SupportFilePattern.Replace(".", "[.]").Replace("*", ".*") + "$"))
                return;
            if (Path.IsPathRooted(zipFolder))
            {
                string copy = Path.Combine(zipFolder, Path.GetFileName(filePath));
                if (Path.GetFullPath(copy) != Path.GetFullPath(filePath))
                    File.Copy(filePath, copy, true);
                return;
            }
            RaiseProgress(0);
            string s = Path.GetFileName(filePath);
            _zip.AddFile(compression, filePath, Path.Combine(zipFolder, s), comment);
            RaiseProgress(100);
        }
        #endregion

        #region upload
        /// <summary>
        /// Uploads the SupportFile to $Server
        /// </summary>
        /// <returns>True if the upload has successfully finished</returns>
        internal bool UploadSupportRequest()
        {
            // Nothing is uploaded until the customer has verified the collected files.
            if (!Info.VerifiedByCustomer)
                return false;

            try
            {
                TORBENIX.Support.SupportRequest.SupportUploadConfirm _supportConfirm = new SupportUploadConfirm(SupportFilePath);
                _supportConfirm.ShowDialog();

                // A cancelled confirmation uploads nothing.
                if (_supportConfirm.Result == DialogResult.Cancel)
                    return false;

                return TORBENIX.Support.Request.SupportUploader.UploadSupportInfo(SupportFilePath, OnFtp_Progress, true, false);
            }
            catch (Exception e)
            {
                MessageDialog.Show(Texts.ErrorUploadSupportRequest, ProductInformation.ApplicationName, DialogType.Warning, e);
                return false;
            }
        }


        void OnFtp_Progress(object sender, int progress)
        {
            RaiseProgress(progress);
        }
        #endregion

        #endregion

        #region events
        #region members

        internal bool IsCancelled
        {
            get;
            set;
        }

        /// <summary>
        /// Represents the callback for any progress
        /// </summary>
        [Serializable]
        internal delegate void ProgressHandler(object sender, int progress);
        ProgressHandler _progressHandler = null;
        /// <summary>
        /// Represents the callback that is called when a file is uploaded via ftp
        /// </summary>
        internal event ProgressHandler Progress
        {
            // Assigning a handler replaces the previous one, so only one subscriber is ever
            // called. Removing any handler clears it.
            add { _progressHandler = value; }
            remove { _progressHandler = null; }
        }
        #endregion
        #region invocation
        /// <summary>
        /// Invokes the upload file callback
        /// </summary>
        /// <param name="progress"></param>
        internal void RaiseProgress(int progress)
        {
            // Every progress report resets IsCancelled.
            IsCancelled = false;
            
            // return if no client has subscribed to this event
            if (_progressHandler == null)
                return;

            _progressHandler(this, progress);
        }
        #endregion
        #endregion

        #region static members

        /// <summary>
        /// Gets a value indicating whether there's a pending request
        /// </summary>
        public static bool HasPendingRequest
        {
            get
            {
                // The pending request file is found through the SupportZipPath setting, not
                // through SupportFilePattern.
                if (File.Exists(Path.Combine(SettingsHelper.Path.Data, SettingsHelper.GetString(Settings.SupportZipPath))))
                    return true;
                else
                    return false;
            }
        }


        /// <summary>
        /// Removes the pending Support Request.
        /// </summary>
        public static void RemovePendingRequest()
        {
            if (File.Exists(Path.Combine(SettingsHelper.Path.Data, SettingsHelper.GetString(Settings.SupportZipPath))))
                File.Delete(Path.Combine(SettingsHelper.Path.Data, SettingsHelper.GetString(Settings.SupportZipPath)));
        }
        #endregion
    }
}
