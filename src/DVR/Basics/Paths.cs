/*
 * Where projects live: one folder per project under the user's application data folder, holding
 * <name>.prj.
 */
using System;
using System.IO;
using TORBENIX.Projects;

namespace DVR.Basics
{
    public static class Paths
    {
        public static string ProjectRoot => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TORBENIX", "Projects");

        /// <summary>The folder of the open project.</summary>
        public static string ProjectPath => Path.Combine(ProjectRoot, ProjectManager.Current.Name);

        public static string GetProjectFile(string name) => Path.Combine(ProjectRoot, name, name + ".prj");
    }
}
