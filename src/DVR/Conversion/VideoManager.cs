/*
 * Menu backgrounds as DVD MPEG-2 program streams, one second of a still picture: the picture is
 * drawn at the menu frame and handed to ffmpeg.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using TORBENIX.Projects.DiskConfiguration;
using TORBENIX.Projects.DiskMenus;

namespace DVR.Conversion
{
    public static class VideoManager
    {
        /// <summary>
        /// A menu page's background: the picture in imgPath with the buttons' thumbnails on it. The
        /// page is still, so the grid and the chapters to start from are not needed.
        /// </summary>
        public static void CreateTempMenuBackgroundMove2W(int chaptersX, int chaptersY, string imgPath, string outMpgPath, int chapterStartId, int maxChapters, DiskTrack[] tracks)
        {
            using (Image background = ResolutionChanger.CreateResizedImage(imgPath, DiskConfig.Frame))
            {
                using (Graphics g = Graphics.FromImage(background))
                    foreach (DiskTrack track in tracks)
                        if (track.Thumbnail != null)
                            g.DrawImage(track.Thumbnail, track.Bounds);
                CreateTempMenuBackground2W(chaptersX, chaptersY, background, outMpgPath);
            }
        }

        /// <summary>
        /// A menu's background from its picture (a blank one when there is none), written to outFile.
        /// </summary>
        public static void CreateTempMenuBackground2W(int chaptersX, int chaptersY, Image background, string outFile)
        {
            string picture = Path.GetTempFileName();
            try
            {
                using (Image frame = new Bitmap(background ?? MpgCreator.GetMenuBackground(), DiskConfig.Frame))
                    frame.Save(picture, ImageFormat.Png);
                Ffmpeg("-loop 1 -i \"" + picture + "\" -t 1 -target pal-dvd -an \"" + Native(outFile) + "\"");
            }
            finally
            {
                File.Delete(picture);
            }
        }

        /// <summary>
        /// Runs ffmpeg with the arguments (no questions, errors only); throws with its message when
        /// it fails. With progress, it is told the seconds of output written as they grow, and
        /// stops ffmpeg by returning false (then Ffmpeg returns false).
        /// </summary>
        internal static bool Ffmpeg(string arguments, Func<double, bool> progress = null)
        {
            ProcessStartInfo start = new ProcessStartInfo("ffmpeg", "-nostdin -y -v error " + (progress != null ? "-nostats -progress pipe:1 " : "") + arguments)
                { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = progress != null, CreateNoWindow = true };
            using (Process process = Process.Start(start))
            {
                System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
                for (string line; progress != null && (line = process.StandardOutput.ReadLine()) != null; )
                    if (line.StartsWith("out_time_us=") && long.TryParse(line.Substring(12), out long us) && !progress(us / 1e6))
                    {
                        process.Kill();
                        process.WaitForExit();
                        return false;
                    }
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("ffmpeg " + arguments + ": " + error.Result);
            }
            return true;
        }

        /// <summary>A path as ffmpeg takes it: the backslashes the program writes become the system's separator.</summary>
        internal static string Native(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
