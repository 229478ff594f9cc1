using System;
using System.Windows.Forms;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>
    /// This page is shown when a report was saved but not sent.
    /// The customer has to agree before the collected files are sent.
    /// </summary>
    public class SupportRequestReadyPage : global::TORBENIX.Support.SupportRequest.SupportRequestPage
    {
        #region members
        private System.ComponentModel.IContainer components;
        System.Windows.Forms.ToolTip FormToolTip;
        #region components
        System.Windows.Forms.Label CollectedLabel;
        System.Windows.Forms.Button YesButton;
        System.Windows.Forms.Button NoButton;
        System.Windows.Forms.PictureBox hintIcon;
        System.Windows.Forms.Label hintText;
        System.Windows.Forms.LinkLabel linkZip;
        System.Windows.Forms.CheckBox AgreeBox;
        System.Windows.Forms.PictureBox ImageLeft;
        System.Windows.Forms.LinkLabel LinkHelp;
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
        private void OnNoButton_Click(object sender, EventArgs e)
        {
        }

        private void OnYesButton_Click(object sender, EventArgs e)
        {
        }

        private void linkZip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        private void AgreeBox_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void LinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
