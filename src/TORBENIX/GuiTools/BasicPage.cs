using System.Windows.Forms;
using DVR.Basics;
using HS.Gui.Wizzard;
using TORBENIX.Core;

namespace TORBENIX.GuiTools
{
    /// <summary>
    /// The support editor: the wizard engine with the editor's core (Core, and Core.Support, the
    /// support handler of its pages), its button switches and its error list. While
    /// _suppressFormClosing is set it cannot be closed (ExitApplication still closes it).
    /// </summary>
    public class BasicPage : WizzardForm
    {
        public bool _suppressFormClosing;

        /// <summary>The editor's own core (its pages' values and progress belong to this editor).</summary>
        public EditorCore Core { get; } = new EditorCore();

        /// <summary>The application that started the editor.</summary>
        public object Handler { get; set; } = Support.Application.Handler;

        /// <summary>Folder the editor's file links start at.</summary>
        public string StartPath => UserData.GetUserDirectory("");

        public ApplicationHelp ApplicationHelp { get; } = new ApplicationHelp();

        public EditorHelper Helper { get; } = new EditorHelper();

        public FWLinkInfo FWLinkInfo => new FWLinkInfo { SupportInfoFile = Core.Support.SysInfoHandler.Info.File };

        /// <summary>Errors of the session, by kind.</summary>
        public PropertyBag ErrorInfo { get; } = new PropertyBag();

        public Support.SupportRequest2.SupportInfo SupportInfo => Support.SupportRequest2.SupportForm.SupportInfo;

        public string CaptionSupport => "Support";

        public string ClientName => Support.Application.Name;

        public string ContactPerson => Core.Support.SenderName ?? "";

        public bool IsActive { get; set; }

        public bool SendMail { get; set; }

        public Button Cancel => CancelButton;

        public bool CancelEnabled { get { return CancelButton.Enabled; } set { CancelButton.Enabled = value; } }

        public bool CancelVisible { get { return CancelButton.Visible; } set { CancelButton.Visible = value; } }

        public bool NextEnabled { get { return NextButton.Enabled; } set { NextButton.Enabled = value; } }

        public bool NextVisible { get { return NextButton.Visible; } set { NextButton.Visible = value; } }

        public bool PreviousEnabled { get { return BackButton.Enabled; } set { BackButton.Enabled = value; } }

        public bool PreviousVisible { get { return BackButton.Visible; } set { BackButton.Visible = value; } }

        public FormBorderStyle Style { get { return FormBorderStyle; } set { FormBorderStyle = value; } }

        public void NextPage()
        {
            ShowNextPage();
        }

        /// <summary>Lays the buttons out again after their switches changed.</summary>
        public void ApplySettings()
        {
            LayoutWizard();
        }

        /// <summary>Closes the editor, also while closing is suppressed.</summary>
        public void ExitApplication()
        {
            _suppressFormClosing = false;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = _suppressFormClosing;
            base.OnFormClosing(e);
        }
    }
}
