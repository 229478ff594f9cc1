/*
 * Static context for the user interface. It holds the selected recordings, the video position and
 * the file position for the status bar, and forwards the selected menu from the main window and
 * the current project from ProjectManager. Nothing here raises events, so readers see whatever was
 * last assigned.
 */
using System.Diagnostics;
using DVR.Basics;
using TORBENIX.Basics;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Projects
{
    public class Context
    {
        #region Properties

        // Notes:
        // This is only used to publish context sensitive information
        // in the Status Bar.
        private static VideoTrackList m_SelectedRecordings;         // The currently selected recordings in the grid
        private static Timestamp      m_Position;                   // The current position on the video
        private static long           m_FilePosition;               // The current file position

        public static VideoTrackList SelectedRecordings
        {
            [DebuggerStepThrough]
            get { return Context.m_SelectedRecordings; }
            [DebuggerStepThrough]
            set { Context.m_SelectedRecordings = value; }
        }

        /// <summary>
        /// Gives a recording only when exactly one is selected; with none, several or a null
        /// selection it returns null.
        /// </summary>
        public static VideoTrack Recording
        {
            [DebuggerStepThrough]
            get {
                if (SelectedRecordings != null && SelectedRecordings.Count == 1)
                    return SelectedRecordings[0];

                return null;
            }
        }

        public static Timestamp Position
        {
            [DebuggerStepThrough]
            get { return Context.m_Position; }
            set { Context.m_Position = value; }
        }

        public static long FilePosition
        {
            get { return Context.m_FilePosition; }
            set { Context.m_FilePosition = value; }
        }

        // Notes:
        // This is only used to publish & set context sensitive information
        // in the UI, not to use in any other place.
        public static DiskMenu Menu
        {
            // Returns null when the main window does not exist yet or its workspace view has no
            // selected menu.
            [DebuggerStepThrough]
            get {
                if (Globals.MainWindow != null && Globals.MainWindow.WorkspaceView.SelectedMenu != null)
                    return Globals.MainWindow.WorkspaceView.SelectedMenu;

                return null;
            }
        }

        /// <summary>
        /// Reads ProjectManager.Current on every access, so it follows New, Load and Close without
        /// a copy of its own.
        /// </summary>
        public static Project Current
        {
            [DebuggerStepThrough]
            get { return ProjectManager.Current; }
        }

        #endregion
    }
}
