using System.Windows.Forms;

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
        public override string Name
        {
            get
            {
                return null;
            }
        }

        void PrepareThread(long v)
        {
        }

        /// <summary>
        /// The steps argument may carry any combination of those bits, not only a single step.
        /// </summary>
        public override bool Setup(Steps steps, Project project)
        {
            return false;
        }

        protected override bool GetOutputDirectory()
        {
            return false;
        }

        public override bool Run()
        {
            return false;
        }

        public override void Done()
        {
        }

        void DummyThread()
        {
        }

        bool WriteThread()
        {
            return false;
        }

        ScriptHelperDVD Media
        {
            get
            {
                return null;
            }
        }
    }
}
