using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using TORBENIX.Projects;
using DVR.Function;
using Authoringware;

namespace TORBENIX.Authoring
{
    public static class AuthoringManager
    {
        public static bool AuthoringDeadLock = false; 
        private static EventHandler Open;
        public delegate void ProgressHandler(Object sender, int progress);
        public static event ProgressHandler Progress
        {
            add
            {
                HandleProgress += value;
            }
            remove
            {
                HandleProgress -= value;
            }
        }
        private static ProgressHandler HandleProgress;
        private static EventHandler Full;
        private static bool burning;

        public static event EventHandler OpenProgress
        {
            add
            {
                Open += value;
            }
            remove
            {
                Open -= value;
            }
        }

        public static event EventHandler OutOfDiskspace
        {
            add
            {
                Full += value;
            }
            remove
            {
                Full -= value;
            }
        }

        //raise event for montoring progress while creating discmenu vob.
        public static void RaiseOpenProgress( FunctionBase function)
        {
            Open?.Invoke(function, EventArgs.Empty);
        }

        //raised once we start to run out of disk space
        public static void RaiseOutOfDiskspace(VideoTrackList tracks)
        {
            Full?.Invoke(tracks, EventArgs.Empty);
        }
        #region Properties

        // we need to see if should start the authoring of disk - see authorbutton.cs
        // One run at a time (AuthoringDeadLock stays set while it goes on): the pulse timer and the
        // window for the native progress belong to the calling thread, whose messages flow meanwhile.
        private static bool Init()
        {
            if (AuthoringDeadLock)
                return false;
            AuthoringDeadLock = true;
            cancelled = false;
            progressDone = false;
            doneProgress = 0;
            stepCount = 1;
            CurrentFunction = null;
            if (AuthoringProgressControl.Instance == null || AuthoringProgressControl.Instance.InvokeRequired)
                new AuthoringProgressControl();
            mTimer = new Timer { Interval = 250 };
            mTimer.Tick += OnPulse;
            mTimer.Start();
            return true;
        }

        // the run ended: the subscribers get where it came to
        private static void Finish()
        {
            mTimer.Dispose();
            progressDone = true;
            PulseControl(null, EventArgs.Empty);
            AuthoringDeadLock = false;
        }

        // a cancel stops the native library of the Author step (the other steps see Cancelled themselves)
        private static bool CancelAction(AuthoringBase author, Steps step)
        {
            if (!cancelled)
                return false;
            if (step == Steps.Author && author != null)
                author.ScriptHelper.Abort();
            else if (step == Steps.Author)
                Author.fuAbort_BD();
            return true;
        }

        // what a step makes: Prepare the work folder, Author the DVD's (author given) or BD's folders, Image the ISO
        private static bool DeleteItem(AuthoringBase author, Steps step)
        {
            string[] items = step == Steps.Prepare ? new[] { author.WorkDirectory }
                : step == Steps.Author ? (author != null ? new[] { "VIDEO_TS", "AUDIO_TS" } : new[] { "BDMV", "CERTIFICATE" }).Select(name => Path.Combine(OutputFolder, name)).ToArray()
                : step == Steps.Image ? new[] { OutputFolder + ".iso" } : new string[0];
            bool deleted = false;
            foreach (string item in items)
                if (Directory.Exists(item))
                {
                    Directory.Delete(item, true);
                    deleted = true;
                }
                else if (File.Exists(item))
                {
                    File.Delete(item);
                    deleted = true;
                }
            return deleted;
        }

        // the recordings, less their cuts, must fit on the output folder's drive
        private static bool CheckDiskSpace(VideoTrackList tracks)
        {
            Directory.CreateDirectory(Projects.Settings.DVDAuthor.OutputDir);
            if (new DriveInfo(Projects.Settings.DVDAuthor.OutputDir).AvailableFreeSpace >= tracks.Sum(track => track.CalculateTargetFileSizeForAllFiles()))
                return true;
            RaiseOutOfDiskspace(tracks);
            return false;
        }

        // runs a step's work on a worker thread while the messages flow; a cancelled or failed
        // step's output is deleted, and a failure thrown
        private static bool RunStep(AuthoringBase author, Steps step, Func<bool> work)
        {
            CurrentFunction = new FunctionBase(step.ToString());
            bool done = false;
            Exception error = null;
            burning = true;
            new System.Threading.Thread(() =>
            {
                try { done = work(); }
                catch (Exception e) { error = e; }
                finally { burning = false; }
            }) { IsBackground = true }.Start();
            WaitForCompletion(author, step);
            if (done && !cancelled)
            {
                CurrentFunction.Progress = 100;
                doneProgress = Math.Min(100, doneProgress + (100 + stepCount - 1) / stepCount);
                return true;
            }
            DeleteItem(author, step);
            if (!cancelled)
                throw new InvalidOperationException("The " + step + " step failed" + (error == null ? "." : ": " + error.Message), error);
            return false;
        }

        private static List<int> ignorableList;

        /// <summary>
        /// The Author step of a BD: BDlib.dll makes the BDMV folder of the recordings in the
        /// project's disc folder (OutputFolder) from a script of their files.
        /// </summary>
        public static void AuthorBD(Project project, Steps steps)
        {
            if (!Init())
                return;
            string script = Path.GetTempFileName();
            try
            {
                OutputFolder = AuthoringBase.OutputDirectoryOf(project);
                if ((steps & Steps.Author) == 0 || !CheckDiskSpace(project.VideoTracks))
                    return;
                Directory.CreateDirectory(OutputFolder);
                using (XmlWriter writer = XmlWriter.Create(script))
                {
                    writer.WriteStartElement("bluray");
                    writer.WriteAttributeString("dest", OutputFolder);
                    foreach (VideoTrack track in project.VideoTracks)
                    {
                        writer.WriteStartElement("title");
                        foreach (string file in track.FileSegments.Count > 0 ? track.FileSegments.Cast<string>() : new[] { track.FilePath })
                        {
                            writer.WriteStartElement("clip");
                            writer.WriteAttributeString("file", DVR.Conversion.VideoManager.Native(file));
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                IntPtr handle = AuthoringProgressControl.Instance.GetHandle;
                RunStep(null, Steps.Author, () =>
                {
                    Author.fuAuthor_Script_BD(handle, script);
                    return !cancelled && Directory.GetFiles(Path.Combine(OutputFolder, "BDMV", "STREAM")).Length == project.VideoTracks.Count;
                });
            }
            finally
            {
                File.Delete(script);
                Finish();
            }
        }
        private static bool cancelled = false;

        public static bool Cancelled
        {
            get
            {
                return cancelled;
            }
            set
            {
                cancelled = value;
            }
        }

        
        private static Timer mTimer;

        private static int doneProgress;

        private static bool progressDone = false;

        private static int stepCount;

        private static FunctionBase currentFunction;

        /// <summary>The step running (Name: its Steps name) and its progress.</summary>
        public static FunctionBase CurrentFunction
        {
            get
            {
                return currentFunction;
            }
            set
            {
                currentFunction = value;
            }
        }

        /// <summary>The disc folder of the last run: VIDEO_TS or BDMV is made in it, the ISO beside it.</summary>
        public static string OutputFolder { get; private set; }

        /// <summary>The writer of the Write and Image steps (the burn dialog's).</summary>
        public static WriterInterfaceGeneric Writer { get; set; }
        // main program for authoring and burning process
        // The steps selected run one after the other on a worker thread each, this thread waiting with
        // its messages flowing; compressSize (MB, 0 for none) is what the Prepare step fits the titles to.
        public static void AuthorDVD(Project project, Steps steps, int compressSize)
        {
            if (!Init())
                return;
            AuthoringDVD author = new AuthoringDVD(compressSize);
            try
            {
                if (!CheckDiskSpace(project.VideoTracks))
                    return;
                Steps[] selected = Enum.GetValues(typeof(Steps)).Cast<Steps>().Where(step => (steps & step) != 0).ToArray();
                stepCount = Math.Max(1, selected.Length);
                foreach (Steps step in selected)
                {
                    if (!author.Setup(step, project))
                        throw new InvalidOperationException("The " + step + " step cannot start.");
                    OutputFolder = author.OutputDirectory;
                    if (!RunStep(author, step, author.Run))
                        break;
                }
            }
            finally
            {
                author.Done();
                Finish();
            }
        }
        // we need to make sure we don't try to write things to the dvd if we are still 
        // burning.  This method is called whenever we try to write something or execute a burn.
        private static void WaitForCompletion(Object sender, Steps step)
        {
            bool aborted = false;
            while (burning)
            {
                Application.DoEvents();
                aborted = aborted || CancelAction(sender as AuthoringBase, step);
                System.Threading.Thread.Sleep(20);
            }
            Application.DoEvents();
        }
        // pulse timer ticked, send value to listening subscribers
        private static void OnPulse(Object sender, EventArgs e)
        {
            PulseControl(sender, e);
        }
        // generate thumbnails and save in project folder
        private static void GenerateThumbs(Object sender, Int32 progress, Int32 count)
        {

        }
        // send progress to listening subscribers
        private static void PulseControl(Object sender, EventArgs e)
        {
            FunctionBase function = CurrentFunction;
            int progress = progressDone || function == null ? doneProgress : doneProgress + function.Progress / stepCount;
            HandleProgress?.Invoke(function, Math.Min(100, progress));
        }
        #endregion properties
    }
}
