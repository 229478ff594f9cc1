/*
 * The authoring script of a disc format, written from a project and handed to the native
 * authoring library (AuthoringBase.ScriptHelper).
 */
using TORBENIX.Projects;

namespace TORBENIX.Authoring
{
    public abstract class ScriptHelperBase
    {
        public abstract bool Setup(Project project);

        /// <summary>Stops the native library's run.</summary>
        public abstract bool Abort();

        /// <summary>Writes the script and runs the library on it; true when the disc folder was made.</summary>
        public abstract bool Run();

        /// <summary>Deletes what the run left behind.</summary>
        public abstract bool Done();
    }
}
