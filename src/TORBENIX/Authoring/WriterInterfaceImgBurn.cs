using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskConfiguration;
using TORBENIX.Projects.ProjectConfiguration;
using TORBENIX.Support;

namespace TORBENIX.Authoring
{
    /// <summary>
    /// Drives ImgBurn.exe (beside the program; stubs/ImgBurn stands in for it), one run a call: its
    /// drives, the medium's info, erasing, building images of folders and writing images. A folder is
    /// written through an image of it, dropped on Dispose; a rewritable disc holding data is erased
    /// first. ImgBurn's "Progress: n%" lines go to progressHandle, its exit code is checked against
    /// IgnorableErrors and a failure thrown with ImgBurn's "Error: " line.
    /// </summary>
    public class WriterInterfaceImgBurn : WriterInterfaceGeneric
    {
        #region Settings
        public string ImgBurnExe { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ImgBurn.exe"); } }

        private string lastFolder;
        List<string> imagesToDelete;

        private string devices;

        static List<int> IgnorableErrors;
        string selectedDevice;
        Process process;
        bool aborted;
        int from, to;
        readonly List<string> output = new List<string>();
        #endregion Settings

        #region  Constructor

        public WriterInterfaceImgBurn()
        {
            imagesToDelete = new List<string>();
            IgnorableErrors = IgnorableErrors ?? new List<int> { 0 };
        }
        #endregion  Constructor

        #region Public Methods

        public override string Name => "ImgBurn";

        public override bool Setup()
        {
            if (!File.Exists(ImgBurnExe) || !Run(IntPtr.Zero, 0, 0, "/MODE", "DEVICES"))
                return false;
            devices = string.Join("\n", output);
            selectedDevice = Devices.FirstOrDefault();
            return true;
        }

        public override List<string> Devices
        {
            get
            {
                return (devices ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        //get the selected device.
        public override string SelectedDevice
        {
            get
            {
                return selectedDevice;
            }
            set
            {
                selectedDevice = value;
            }
        }

        /// <summary>The open project's media info on the room left on the medium; null without a project.</summary>
        public override MediaInfo GetMediaInfo()
        {
            aborted = false;
            Dictionary<string, string> info = ProjectManager.Current == null ? null : DiscInfo();
            return info == null ? null : ProjectMediaInfo(int.Parse(info["FreeMB"]));
        }

        public override void Abort()
        {
            lock (output)
            {
                aborted = true;
                try { process?.Kill(); }
                catch (SystemException) { } // it ended meanwhile
            }
        }

        public override bool EraseDisk()
        {
            return EraseDisk(IntPtr.Zero);
        }

        public override bool EraseDisk(IntPtr progressHandle)
        {
            aborted = false;
            return Run(progressHandle, 0, 100, "/MODE", "ERASE", "/DEST", SelectedDevice);
        }

        public override bool EraseDiskFull(IntPtr progressHandle)
        {
            aborted = false;
            return Run(progressHandle, 0, 100, "/MODE", "ERASE", "/DEST", SelectedDevice, "/FULL");
        }

        public override bool Write(string folder, IntPtr progressHandle)
        {
            aborted = false;
            lastFolder = folder;
            string image = folder.TrimEnd('/', '\\') + ".burn.iso";
            imagesToDelete.Add(image);
            return Build(folder, image, progressHandle, 0, 50) && Burn(image, progressHandle, 50, 100);
        }

        public override bool WriteImage(string isoName, IntPtr progressHandle)
        {
            aborted = false;
            return Burn(isoName, progressHandle, 0, 100);
        }

        public override bool WriteDVD(string folder, IntPtr progressHandle)
        {
            return Write(folder, progressHandle);
        }

        public override bool CreateDvdImage(string videoTsFolder, string imagePath, IntPtr progressHandle)
        {
            aborted = false;
            return Build(videoTsFolder, imagePath, progressHandle, 0, 100);
        }

        public bool CreateBdImage(string folder, string imagePath, IntPtr progressHandle)
        {
            aborted = false;
            return Build(folder, imagePath, progressHandle, 0, 100);
        }

        public override void Dispose()
        {
            foreach (string image in imagesToDelete)
                File.Delete(image);
            imagesToDelete.Clear();
        }

        #endregion Public Methods

        // ImgBurn makes a DVD-Video image of a folder holding VIDEO_TS, a UDF one of BDMV, else a data disc's
        bool Build(string folder, string image, IntPtr progressHandle, int from, int to)
        {
            string label = Path.GetFileName(folder.TrimEnd('/', '\\'));
            return Run(progressHandle, from, to, "/MODE", "BUILD", "/SRC", folder, "/DEST", image, "/VOLUMELABEL", label.Substring(0, Math.Min(32, label.Length)), "/START", "/CLOSE");
        }

        // the run's log is the open project's compatibility report (BurnForm shows it)
        bool Burn(string image, IntPtr progressHandle, int from, int to)
        {
            Dictionary<string, string> info = DiscInfo();
            if (info == null || info["Blank"] == "0" && info["Rewritable"] == "1" && !Run(progressHandle, from, from, "/MODE", "ERASE", "/DEST", SelectedDevice))
                return false;
            List<string> args = new List<string> { "/MODE", "WRITE", "/SRC", image, "/DEST", SelectedDevice, "/START", "/CLOSE" };
            Project project = ProjectManager.Current;
            if (project != null)
                args.AddRange(new[] { "/LOG", Path.Combine(project.BaseFolder, "DiskImage", project.Name + ".INI") });
            return Run(progressHandle, from, to, args.ToArray());
        }

        // the medium in the selected drive (Key=Value lines); null when aborted
        Dictionary<string, string> DiscInfo()
        {
            if (!Run(IntPtr.Zero, 0, 0, "/MODE", "DISCINFO", "/SRC", SelectedDevice))
                return null;
            return output.Select(line => line.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2).ToDictionary(pair => pair[0], pair => pair[1]);
        }

        // one run of ImgBurn, to its end; its progress counts from from to to; false when aborted
        bool Run(IntPtr progressHandle, int from, int to, params string[] args)
        {
            lock (output)
            {
                if (aborted)
                    return false;
                output.Clear();
                this.from = from;
                this.to = to;
                process = Process.Start(new ProcessStartInfo(ImgBurnExe, string.Join(" ", args.Select(arg => "\"" + arg + "\""))) { UseShellExecute = false, RedirectStandardOutput = true, CreateNoWindow = true });
            }
            MonitorProgress(progressHandle);
            process.WaitForExit();
            process_Exited(progressHandle);
            return !aborted;
        }

        #region Process Events
        private void process_Exited(IntPtr progressHandle)
        {
            int code = process.ExitCode;
            lock (output)
            {
                process.Dispose();
                process = null;
            }
            if (aborted)
                PostProgress(progressHandle, from, Cancelled);
            else if (!IgnorableErrors.Contains(code))
            {
                PostProgress(progressHandle, from, Failed);
                throw new IOException("ImgBurn: " + output.LastOrDefault(line => line.StartsWith("Error: "))?.Substring(7) + " (exit code " + code + ")");
            }
            else if (to == 100)
                PostProgress(progressHandle, 100, Done);
        }

        // reads ImgBurn's output to its end: progress lines go to the window, the others are kept
        private void MonitorProgress(IntPtr progressHandle)
        {
            string line;
            while ((line = process.StandardOutput.ReadLine()) != null)
            {
                Match progress = Regex.Match(line, @"^Progress: (\d+)%");
                if (!progress.Success)
                    output.Add(line);
                else if (to > from)
                    PostProgress(progressHandle, from + Math.Min(99, int.Parse(progress.Groups[1].Value)) * (to - from) / 100, Working);
            }
        }
        
        #endregion Process Events
        public static List<int> WriterErrorList()
        {
            return IgnorableErrors;
        }
    }
}
