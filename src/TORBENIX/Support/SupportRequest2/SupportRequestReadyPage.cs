/*
 * Confirmation page for a saved support package: it shows when the package was written and where
 * it lies, and lets the user send it on or drop it. Sending requires the agreement box to be
 * ticked, which enables the Yes button and makes OnLeavePage return true. Yes moves the wizard to
 * the next page, while No removes the pending request and closes the form. All controls, texts and
 * event subscriptions are set up in code in InitializeComponent.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using HS.Gui.Wizzard;
using Language = HS.Services.Language;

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

        public SupportRequestReadyPage()
        {
            InitializeComponent();
        }

        #region properties
        /// <summary>
        /// Unlike the message page, these return the keys themselves, not looked-up text.
        /// </summary>
        public override string TitleToken { get { return "SupportRequestReadyPage.Title"; } }
        public override string InfoToken { get { return "SupportRequestReadyPage.Info"; } }
        #endregion

        #region methods
        #region overrides
        public override void OnEnterPage()
        {
            string package = SupportForm.SupportHelper.SupportFilePath;
            // The localized format string receives the package's last write time as argument 0.
            CollectedLabel.Text = String.Format(Language.GetString("SupportRequestReadyPage.Collected2"), File.GetLastWriteTime(package));
            linkZip.Text = package;
            // Agreement is reset on every entry, so returning to the page asks for it again.
            AgreeBox.Checked = false;
            YesButton.Enabled = false;
        }

        public override bool OnLeavePage()
        {
            // Leaving is allowed only while the box is ticked.
            return AgreeBox.Checked;
        }
        #endregion
        #region events
        private void OnNoButton_Click(object sender, EventArgs e)
        {
            // Dropped: the package and its saved request are deleted.
            SupportRequest2.SupportHelper.RemovePendingRequest();
            // The form closes only after the removal returns; an exception from it leaves the form
            // open.
            ParentForm.Close();
        }

        private void OnYesButton_Click(object sender, EventArgs e)
        {
            ((WizzardForm)ParentForm).ShowNextPage();
        }

        private void linkZip_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts the folder holding the package, not the package itself, through the shell.
            Process.Start(Path.GetDirectoryName(linkZip.Text));
        }

        private void AgreeBox_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps Yes enabled exactly while the box is ticked.
            YesButton.Enabled = AgreeBox.Checked;
        }

        private void LinkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the configured local info page through the shell.
            Process.Start(Base.Config.LocalInfoPage);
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
            this.components = new System.ComponentModel.Container();
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.CollectedLabel = new System.Windows.Forms.Label();
            this.linkZip = new System.Windows.Forms.LinkLabel();
            this.hintIcon = new System.Windows.Forms.PictureBox();
            this.hintText = new System.Windows.Forms.Label();
            this.AgreeBox = new System.Windows.Forms.CheckBox();
            this.YesButton = new System.Windows.Forms.Button();
            this.NoButton = new System.Windows.Forms.Button();
            this.LinkHelp = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            this.ImageLeft.Image = global::TORBENIX.TORBENIXResources.ImageManager.GetImage("Gui/Dialogs.WizzardWatermark");
            this.ImageLeft.SetBounds(8, 8, 90, 90);
            this.CollectedLabel.SetBounds(106, 8, 360, 44);
            this.linkZip.SetBounds(106, 56, 360, 32);
            this.linkZip.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkZip_LinkClicked);
            this.hintIcon.Image = global::TORBENIX.Support.Properties.Resources.WarningSmall;
            this.hintIcon.SetBounds(106, 94, 16, 16);
            this.hintText.SetBounds(126, 94, 340, 44);
            this.hintText.Text = Language.GetString("SupportRequestReadyPage.Hint");
            this.AgreeBox.SetBounds(106, 142, 360, 20);
            this.AgreeBox.Name = "AgreeBox";
            this.AgreeBox.Text = Language.GetString("SupportRequestReadyPage.Agree");
            this.AgreeBox.CheckedChanged += new EventHandler(this.AgreeBox_CheckedChanged);
            this.YesButton.SetBounds(106, 170, 75, 24);
            this.YesButton.Name = "YesButton";
            this.YesButton.Text = Language.GetString("Yes");
            this.YesButton.Click += new EventHandler(this.OnYesButton_Click);
            this.NoButton.SetBounds(187, 170, 75, 24);
            this.NoButton.Name = "NoButton";
            this.NoButton.Text = Language.GetString("No");
            this.NoButton.Click += new EventHandler(this.OnNoButton_Click);
            this.LinkHelp.SetBounds(106, 202, 200, 20);
            this.LinkHelp.Text = Language.GetString("Help");
            this.LinkHelp.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkHelp_LinkClicked);
            this.Controls.AddRange(new Control[] { this.ImageLeft, this.CollectedLabel, this.linkZip, this.hintIcon, this.hintText, this.AgreeBox, this.YesButton, this.NoButton, this.LinkHelp });
            this.Name = "SupportRequestReadyPage";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
