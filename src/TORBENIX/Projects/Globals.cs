/*
 * What the project model reaches of the running program: its main window, which shows the open
 * project, and the machine's processor count.
 */
using System;

namespace TORBENIX.Projects
{
    public static class Globals
    {
        /// <summary>The running main window; its constructor sets it.</summary>
        public static MainWindow MainWindow { get; set; }

        public static int ComputerCores => Environment.ProcessorCount;

        /// <summary>Shows the open project's recordings in the main window again.</summary>
        public static void RefreshProjects() => MainWindow?.WorkspaceView.ShowProject(ProjectManager.Current);

        /// <summary>Shows name as the main window's project.</summary>
        public static void SelectProjectName(string name)
        {
            if (MainWindow != null)
                MainWindow.WorkspaceView.ProjectName = name;
        }
    }
}
