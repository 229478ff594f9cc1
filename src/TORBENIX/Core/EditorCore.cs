using System.IO;
using System.Windows.Forms;
using DVR.Basics;
using TORBENIX.Core.Projects;
using TORBENIX.Core.Support;
using TORBENIX.Projects;

namespace TORBENIX.Core
{
    /// <summary>The core of the support editor: the open project, the support handler and the update check.</summary>
    public class EditorCore
    {
        public EditorCore()
        {
            Support = new SupportHandler(PropertyInfo);
        }

        public SupportHandler Support { get; }

        public UpdateHandler UpdateCheck { get; } = new UpdateHandler();

        /// <summary>Values the editor's pages hand on to each other.</summary>
        public PropertyBag PropertyInfo { get; } = new PropertyBag();

        /// <summary>Whether the errors of the session go into the support data.</summary>
        public bool AddErrorMessage { get; set; } = true;

        /// <summary>The file the user chose to attach.</summary>
        public string AttachmentFile { get; private set; }

        /// <summary>The open project's file, "" while it is not saved.</summary>
        public string FileName
        {
            get
            {
                string file = ProjectManager.Current == null ? null : Paths.GetProjectFile(ProjectManager.Current.Name);
                return file != null && File.Exists(file) ? file : "";
            }
        }

        /// <summary>The open project (an empty one, of no size, while none is open).</summary>
        public ProjectInfo ProjectInfo => ProjectManager.Current == null ? new ProjectInfo() : ProjectInfo.FromProject(ProjectManager.Current);

        public ProjectFiles Projects { get; } = new ProjectFiles();

        /// <summary>Lets the user choose the file to attach (starting at the current one); false when cancelled.</summary>
        public bool SelectAttachment(string current)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { FileName = current ?? "", RestoreDirectory = true })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                AttachmentFile = dialog.FileName;
                return true;
            }
        }

        /// <summary>Worker step: reads the support addresses and options.</summary>
        public void LoadCommonSupportInfoFile()
        {
            Support.SupportMail = Setting.GetValue("Support_Mail", "support@support-desk.example");
            Support.ContactMail = Setting.GetValue("Support_ContactMail", "forums@support-desk.example");
            Support.AllowResending = Setting.GetValue("Support_AllowResending", "1") == "1";
        }

        /// <summary>Worker step: loads the update information.</summary>
        public void LoadUpdateInfo()
        {
            UpdateCheck.LoadUpdateInfo();
        }
    }
}
