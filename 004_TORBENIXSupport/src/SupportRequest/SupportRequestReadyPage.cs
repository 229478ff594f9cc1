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

        #region properties
        public override string TitleToken { get { return String.Empty; } }
        public override string InfoToken { get { return String.Empty; } }
        #endregion

        #region methods
        #region overrides
        public override void OnEnterPage()
        {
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
        }

        private void OnYesButton_Click(object sender, EventArgs e)
        {
            FormHumanErrorCollector humanError = new FormHumanErrorCollector(
                        Project.ProjectFile.Directory.Name, Project.Status.Name,
                        Texts.SupportRequestErrorHeadlineHuman, Texts.SupportRequestErrorMessage, String.Empty, true);

            // A cancel stops the running execution in the background, collects the project status,
            // and then moves on to the human error page instead of the confirmation page.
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
		}
        #endregion
        #endregion
    }
}
