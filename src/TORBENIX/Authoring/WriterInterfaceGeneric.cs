/*
 * A disc writer: the burn dialog's Interface (BurnForm lists one of each kind it knows) and
 * AuthoringManager.Writer for the Write and Image steps. Its drives (Devices, SelectedDevice), the
 * medium's media info, erasing, writing a folder, an image or a DVD-Video folder, making an image;
 * Abort stops what runs, Cancel the whole run. Progress goes to progressHandle as
 * WM_UPDATE_PROGRESS, laid out as AuthoringProgressControl reads it (PostProgress).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Authoringware;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskConfiguration;
using TORBENIX.Projects.ProjectConfiguration;

namespace TORBENIX.Authoring
{
    public abstract class WriterInterfaceGeneric : IDisposable
    {
        /// <summary>The writer's name in the burn dialog's list.</summary>
        public abstract string Name { get; }

        /// <summary>Finds the writer and its drives; false when it can't be used.</summary>
        public abstract bool Setup();

        public abstract List<string> Devices { get; }

        public abstract string SelectedDevice { get; set; }

        /// <summary>The open project's media info on the medium in the selected drive.</summary>
        public abstract MediaInfo GetMediaInfo();

        /// <summary>Stops the operation running.</summary>
        public abstract void Abort();

        public abstract bool EraseDisk();

        /// <summary>Blanks a rewritable disc quickly.</summary>
        public abstract bool EraseDisk(IntPtr progressHandle);

        public abstract bool EraseDiskFull(IntPtr progressHandle);

        /// <summary>Writes the folder's files to the disc.</summary>
        public abstract bool Write(string folder, IntPtr progressHandle);

        public abstract bool WriteImage(string isoName, IntPtr progressHandle);

        /// <summary>Writes the DVD-Video disc folder (VIDEO_TS inside) to the disc in the selected drive.</summary>
        public abstract bool WriteDVD(string folder, IntPtr progressHandle);

        /// <summary>Makes an ISO image of the DVD-Video disc folder.</summary>
        public abstract bool CreateDvdImage(string videoTsFolder, string imagePath, IntPtr progressHandle);

        /// <summary>Cancels the authoring run and stops the writer.</summary>
        public void Cancel()
        {
            AuthoringManager.Cancelled = true;
            Abort();
        }

        /// <summary>Drops what the writer made for itself.</summary>
        public virtual void Dispose()
        {
        }

        public override string ToString() => SelectedDevice == null ? Name : Name + ": " + SelectedDevice;

        /// <summary>The open project's media info on a medium of capacityMB.</summary>
        protected static MediaInfo ProjectMediaInfo(int capacityMB)
        {
            Project project = ProjectManager.Current;
            DiskConfig config = new DiskConfig(project) { CapacityMB = capacityMB };
            return new MediaInfo(project.Name, project.GlobalVideoBitrate, project.Mpeg2Coder == Mpeg2Coders.Both, config, project);
        }

        protected const int Working = 0, Done = 1, Failed = 2, Cancelled = 11;

        /// <summary>
        /// Posts WM_UPDATE_PROGRESS (0x12D; wParam the percent done, lParam the state) to the window;
        /// under Mono through its Windows Forms driver, which takes no user32 calls.
        /// </summary>
        protected static void PostProgress(IntPtr progressHandle, int percent, int state)
        {
            if (progressHandle == IntPtr.Zero)
                return;
            Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            if (xplat == null)
            {
                PostMessage(progressHandle, AuthoringProgressControl.WM_UPDATE_PROGRESS, (IntPtr)percent, (IntPtr)state);
                return;
            }
            Type msg = xplat.Assembly.GetType("System.Windows.Forms.Msg");
            xplat.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { progressHandle, Enum.ToObject(msg, AuthoringProgressControl.WM_UPDATE_PROGRESS), (IntPtr)percent, (IntPtr)state });
        }

        [DllImport("user32.dll")]
        static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
