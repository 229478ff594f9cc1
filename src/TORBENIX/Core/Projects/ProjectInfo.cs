/*
 * Describes a project for the support request. It is built either from the open project, through
 * FromProject, or from a saved project file read with XmlSerializer, through LoadFromFile. Both
 * paths end in Fill, which copies the name and version, joins the recording paths and sums their
 * sizes.
 */
using System;
using System.IO;
using System.Linq;
using DVR.Basics;
using TORBENIX.Projects;

namespace TORBENIX.Core.Projects
{
    /// <summary>What the support request tells of a project: name, version, recordings and size.</summary>
    public class ProjectInfo
    {
        public string Name { get; set; }

        public string Version { get; set; }

        /// <summary>The project's recordings, separated by ";".</summary>
        public string Files { get; set; }

        /// <summary>Bytes of the recordings.</summary>
        public long Size { get; set; }

        public FileInfo ProjectFile { get; set; }

        public ProjectStatus Status { get; } = new ProjectStatus();

        public string LastError { get; private set; }

        public static ProjectInfo FromProject(Project project)
        {
            ProjectInfo info = new ProjectInfo();
            info.Fill(project, new FileInfo(Paths.GetProjectFile(project.Name)));
            return info;
        }

        private void Fill(Project project, FileInfo file)
        {
            // A project without recordings gives an empty Files string and a Size of 0.
            string[] files = project.VideoTrackFiles ?? new string[0];
            Name = project.Name;
            Version = project.Version;
            Files = string.Join(";", files);
            // Only recordings that still exist count toward Size, while Files still lists the
            // missing ones.
            Size = files.Where(File.Exists).Sum(f => new FileInfo(f).Length);
            ProjectFile = file;
        }

        /// <summary>Reads a saved project file; false (with LastError) when it is none.</summary>
        public bool LoadFromFile(string path)
        {
            try
            {
                // An unreadable file or invalid XML throws here, so Fill is not reached and the
                // earlier values stay.
                using (StreamReader reader = new StreamReader(path))
                    Fill((Project)new System.Xml.Serialization.XmlSerializer(typeof(Project)).Deserialize(reader), new FileInfo(path));
                return true;
            }
            catch (Exception e)
            {
                // XmlSerializer wraps a parse error in an InvalidOperationException, so the inner
                // message, which names the actual problem, is kept when there is one.
                LastError = e.InnerException != null ? e.InnerException.Message : e.Message;
                return false;
            }
        }
    }
}
