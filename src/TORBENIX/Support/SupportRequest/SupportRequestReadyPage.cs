using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using HS.Gui;
using HS.Gui.Helper;
using HS.Gui.Components;
using DVR.Languages;
using DVR.Gui.Helper;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>
    /// This page gets when a reports was saved but not sent.
    /// Now the customer can choose if he wants to check the
    /// files befor sending them or no.
    /// The customer also can cancel the report to send completely.
    /// An the last way of this page, the customer can choose to 
    /// check the files and send them an the same time (later).
    /// </summary>
    public class SupportRequestReadyPage : SupportRequestPage
    {
        #region members
        private System.ComponentModel.IContainer components;
        System.Windows.Forms.ToolTip FormToolTip;
        #region components
        System.Windows.Forms.PictureBox ImageLeft;
        System.Windows.Forms.Label CollectedLabel;
        System.Windows.Forms.Button YesButton;
        System.Windows.Forms.Button NoButton;
        #endregion
        #endregion

        public SupportRequestReadyPage()
        {
            InitializeComponent();
        }

        #region properties
        public override string TitleToken { get { return "SupportRequestReadyPage.Title"; } }
        public override string InfoToken { get { return "SupportRequestReadyPage.Info"; } }
        #endregion

        #region methods
        #region overrides
        public override void OnEnterPage()
        {
            // The pending request's data (kept in its package) goes out with it again.
            SupportInfo.Load();
            Support.SenderName = SupportInfo.CustomerName;
            Support.Street = SupportInfo.CustomerAddress;
            Support.City = SupportInfo.CustomerCity;
            Support.SenderEMail = SupportInfo.CustomerEmail;
            Editor.Core.LoadCommonSupportInfoFile();
            ImageLeft.Image = TORBENIX.GuiTools.VRImages.GetImage("SupportRequest2");
            CollectedLabel.Text = String.Format(HS.Services.Language.GetString("SupportRequestReadyPage.Collected"), File.GetLastWriteTime(SupportHelper.SupportFilePathTemp));
            Editor.NextEnabled = false;
        }

        public override bool OnLeavePage()
        {
            return true;
        }
        #endregion
        #region events
        #region buttons
        private void OnNoButton_Click(object sender, EventArgs e)
        {
            // Dropped: a new request is collected.
            SupportHelper.RemovePendingRequest();
            Wizard.NextPage(null, true, true);
        }

        private void OnYesButton_Click(object sender, EventArgs e)
        {
            // Without an open project there is no execution to ask about.
            if (Project == null)
            {
                Wizard.NextPage(Wizard.ConfirmPage, true, true);
                return;
            }
            // A cancel stops the running execution in the background, collects the project status,
            // and then moves on to the human error page instead of the confirmation page.
            using (FormHumanErrorCollector humanError = new FormHumanErrorCollector(
                        Project.ProjectFile.Directory.Name, Project.Status.Name,
                        Texts.SupportRequestErrorHeadlineHuman, Texts.SupportRequestErrorMessage, String.Empty, true))
            {
                if (humanError.ShowDialog() == DialogResult.Cancel)
                {
                    // The thread state is set before Cancel is called, so the cancel runs in the
                    // background.
                    ExecutionHelper.Thread = System.Threading.ThreadState.Background;
                    ExecutionHelper.Cancel();
                    Project.Status.CollectStatus();

                    MessageDialog.Show(Texts.SupportRequestHumanErrorCancelled, Texts.SupportRequestHumanErrorCancelledHint, DialogType.Information);
                    Wizard.NextPage(Wizard.ErrorPageSupportHuman, true, true);
                    return;
                }
            }
            Wizard.NextPage(Wizard.ConfirmPage, true, true);
        }
        #endregion
        #endregion
        #region destructor
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region initialization class
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.CollectedLabel = new System.Windows.Forms.Label();
            this.YesButton = new System.Windows.Forms.Button();
            this.NoButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.ImageLeft.SetBounds(8, 8, 90, 90);
            this.CollectedLabel.SetBounds(106, 8, 340, 64);
            this.YesButton.SetBounds(106, 80, 75, 24);
            this.YesButton.Name = "YesButton";
            this.YesButton.Text = HS.Services.Language.GetString("Yes");
            this.YesButton.Click += new System.EventHandler(this.OnYesButton_Click);
            this.NoButton.SetBounds(187, 80, 75, 24);
            this.NoButton.Name = "NoButton";
            this.NoButton.Text = HS.Services.Language.GetString("No");
            this.NoButton.Click += new System.EventHandler(this.OnNoButton_Click);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.ImageLeft, this.CollectedLabel, this.YesButton, this.NoButton });
            this.Name = "SupportRequestReadyPage";
            this.ResumeLayout(false);
		}
        #endregion
        #endregion
    }
}
