using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Authoringware;
using DVR.Conversion;

using TORBENIX.Projects;

namespace TORBENIX.Authoring
{
    /// <summary>
    /// Each step is a separate bit, so several steps can be OR-combined into one value; for example
    /// Prepare | Author | Write is 0x7.
    /// </summary>
    public enum Steps
    {
        Prepare = 0x1,	// Prepare
        Author = 0x2,	// Author
        Write = 0x4,	// Write
        FAT32 = 0x8,	// Write FAT32
        Shrink = 0x10,	// Shrink
        Image = 0x20,	// Make image
        Optimize = 0x40 // Optimize DVD
    };

    public class AuthoringDVD : AuthoringBase
    {
        readonly long compressSize;

        /// <param name="compressSize">MB the Prepare step fits all titles to; 0 keeps their video.</param>
        public AuthoringDVD(long compressSize)
        {
            this.compressSize = compressSize;
        }

        public override string Name
        {
            get
            {
                return "DVD";
            }
        }

        // Prepare: each recording becomes a DVD MPEG-2 program stream (Media.TitleFile) through ffmpeg:
        // remuxed when its video and audio are DVD's and nothing is cut or compressed, else converted
        // without its cuts, to a video bitrate that fits sizeMB MB when it is given. Stops on a cancel.
        void PrepareThread(long sizeMB)
        {
            Directory.CreateDirectory(WorkDirectory);
            VideoTrackList tracks = project.VideoTracks;
            double total = Math.Max(1, tracks.Sum(track => track.Duration)), before = 0;
            long bitrate = sizeMB > 0 ? Math.Max(1000, (long)(sizeMB * 8192 / total) - 448) : 0;
            string target = project.GlobalFps == 25 || project.GlobalFps == 50 ? "pal-dvd" : "ntsc-dvd";
            for (int n = 0; n < tracks.Count && !AuthoringManager.Cancelled; n++)
            {
                VideoTrack track = tracks[n];
                string[] files = (track.FileSegments.Count > 0 ? track.FileSegments.Cast<string>() : new[] { track.FilePath }).Select(VideoManager.Native).ToArray();
                string maps = string.Concat(track.AudioTracks.Select(audio => " -map 0:i:" + audio.PID).Concat(track.OtherTracks.OfType<SubtitleTrack>().Select(sub => " -map 0:i:" + sub.PID + " -c:s dvdsub")));
                bool copy = bitrate == 0 && track.CutList.Count == 0 && track.TrackType == TrackType.MpegVideo && new[] { 720, 704, 352 }.Contains(track.Resolution?.Width ?? 0)
                    && track.AudioTracks.All(audio => audio.TrackType == TrackType.MpegAudio || audio is Ac3AudioTrack ac3 && !ac3.EAC3);
                string cuts = string.Join("+", track.CutList.Select(cut => "between(t," + Seconds(cut.StartTime - track.FirstPts) + "," + Seconds(cut.EndTime - track.FirstPts) + ")"));
                string convert = (track.AR == TORBENIX.Basics.AspectRatio.Ar16x9 ? " -aspect 16:9" : "") + (bitrate > 0 ? " -b:v " + bitrate + "k -maxrate 9000k" : "")
                    + (cuts.Length > 0 ? " -vf \"select='not(" + cuts + ")',setpts=N/FRAME_RATE/TB\" -af \"aselect='not(" + cuts + ")',asetpts=N/SR/TB\"" : "");
                VideoManager.Ffmpeg("-i \"" + (files.Length > 1 ? "concat:" + string.Join("|", files) : files[0]) + "\" -map 0:v:0" + maps + " -target " + target
                    + (copy ? " -c:v copy -c:a copy" : convert) + " \"" + Media.TitleFile(n) + "\"", seconds =>
                {
                    AuthoringManager.CurrentFunction.Progress = (int)Math.Min(100, (before + seconds) * 100 / total);
                    return !AuthoringManager.Cancelled;
                });
                before += track.Duration;
            }
        }

        static string Seconds(TORBENIX.Basics.Timestamp time)
        {
            return (time.TotalMilliseconds / 1000).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The steps argument may carry any combination of those bits, not only a single step.
        /// </summary>
        public override bool Setup(Steps steps, Project project)
        {
            this.steps = steps;
            this.project = project;
            if (!GetOutputDirectory())
                return false;
            ScriptHelper = ScriptHelper ?? new ScriptHelperDVD(OutputDirectory, WorkDirectory);
            return Media.Setup(project);
        }

        protected override bool GetOutputDirectory()
        {
            OutputDirectory = OutputDirectoryOf(project);
            return Directory.CreateDirectory(OutputDirectory).Exists;
        }

        // the steps of the mask in their order, on the calling (worker) thread
        public override bool Run()
        {
            if ((steps & Steps.Prepare) != 0)
                PrepareThread(compressSize);
            if ((steps & Steps.Author) != 0 && !AuthoringManager.Cancelled && !Media.Run())
                return false;
            if ((steps & (Steps.Write | Steps.Image)) != 0 && !AuthoringManager.Cancelled && !WriteThread())
                return false;
            if ((steps & (Steps.FAT32 | Steps.Shrink | Steps.Optimize)) != 0)
                DummyThread();
            return !AuthoringManager.Cancelled;
        }

        public override void Done()
        {
            Media?.Done();
        }

        // FAT32, Shrink and Optimize have no work of their own here: the Prepare step fits the titles
        // (compressSize) and dvdauthor lays the disc out.
        void DummyThread()
        {
            AuthoringManager.CurrentFunction.Progress = 100;
        }

        // Write burns the disc folder, Image makes its ISO beside it, through AuthoringManager.Writer.
        bool WriteThread()
        {
            IntPtr handle = AuthoringProgressControl.Instance.GetHandle;
            if ((steps & Steps.Image) != 0)
                return AuthoringManager.Writer.CreateDvdImage(OutputDirectory, OutputDirectory + ".iso", handle);
            return AuthoringManager.Writer.WriteDVD(OutputDirectory, handle);
        }

        ScriptHelperDVD Media
        {
            get
            {
                return (ScriptHelperDVD)ScriptHelper;
            }
        }
    }
}
