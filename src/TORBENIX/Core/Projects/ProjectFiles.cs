/*
 * Yields the open project's project file and its menu files, each only if it exists on disk.
 * Nothing is yielded while no project is open.
 */
using System.Collections.Generic;
using System.IO;
using DVR.Basics;
using TORBENIX.Projects;

namespace TORBENIX.Core.Projects
{
    public class ProjectFiles
    {
        /// <summary>The open project's files: its project file and menu files.</summary>
        public IEnumerable<string> GetProjectFiles()
        {
            Project project = ProjectManager.Current;
            if (project == null)
                yield break;
            string file = Paths.GetProjectFile(project.Name);
            if (File.Exists(file))
                yield return file;
            // A null MenuFiles counts as empty. Menu names are taken relative to the project
            // file's folder, and menus are still checked when the project file itself is missing.
            foreach (string menu in project.MenuFiles ?? new string[0])
                if (File.Exists(Path.Combine(Path.GetDirectoryName(file), menu)))
                    yield return Path.Combine(Path.GetDirectoryName(file), menu);
        }
    }
}
