/*
 * A disc's authoring, which AuthoringManager runs one step (Steps) at a time: Setup with the steps
 * and the project, Run on a worker thread, Done at the end.
 */
using System.IO;
using TORBENIX.Projects;

namespace TORBENIX.Authoring
{
    public abstract class AuthoringBase
    {
        protected Steps steps;
        protected Project project;

        public abstract string Name { get; }

        public abstract bool Setup(Steps steps, Project project);

        /// <summary>Sets OutputDirectory, made if missing.</summary>
        protected abstract bool GetOutputDirectory();

        public abstract bool Run();

        public abstract void Done();

        /// <summary>The disc folder: VIDEO_TS (or BDMV) goes into it.</summary>
        public string OutputDirectory { get; protected set; }

        /// <summary>Where the steps keep their work: the project's Authoring folder.</summary>
        public string WorkDirectory => Path.Combine(project.BaseFolder, "Authoring");

        /// <summary>Writes the script and runs the native authoring library on it.</summary>
        public ScriptHelperBase ScriptHelper { get; protected set; }

        /// <summary>A project's disc folder: its valid name under Settings.DVDAuthor.OutputDir.</summary>
        public static string OutputDirectoryOf(Project project)
        {
            return Path.Combine(Projects.Settings.DVDAuthor.OutputDir, project.ValidName);
        }
    }
}
