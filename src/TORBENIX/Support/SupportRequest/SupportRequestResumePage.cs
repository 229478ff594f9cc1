/*
 * Last step of the support wizard, ending in one of two outcomes chosen with Yes or No.
 * OnEnterPage fills the label from the ResumeLabel1 and ResumeLabel2 parameters, which SupportMsg
 * sets on its last resume page, and shows Ok and Save when resuming, Yes and No otherwise. No
 * reads the message file that SupportRequestErrorPage wrote, deletes it, puts the analysis text
 * and the stored monitor parameters on the clipboard and finishes the wizard. Yes deletes the file
 * and moves to the next page, and both handlers record FileFound for the owner's resume page.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using HS.Gui.Wizzard;

using HS.Services;

namespace TORBENIX.Support.SupportRequest
  {
    /// <summary>
    /// Wizzard page for resuming a support request.
    /// </summary>
    public class SupportRequestResumePage : SupportRequestPage
      {
        #region Designer

        private IContainer components;

        private ToolTip FormToolTip;
        #endregion
        private PictureBox ImageLeft;
        private Label ResumeLabel;
        private Button YesButton;
        private Button NoButton;
        private Label SourceLabel;

        #region constructor

        /// <summary>
        /// default constructor
        /// </summary>
        public SupportRequestResumePage()
          {
            InitializeComponent();

            // SaveFormDataButton, like OkButton, is inherited from SupportRequestPage.
            SaveFormDataButton.Text = Language.GetString("SF_46");
          } // SupportRequestResumePage

        #endregion

        #region dispose

        /// <summary>
        /// Clean up resources
        /// </summary>
        /// <param name="disposing">Set to true for disposing</param>
        protected override void Dispose(bool disposing)
          {
            base.Dispose(disposing);

            if (disposing && components != null)
              components.Dispose();
          } // Dispose

        #endregion

        #region component designer

        private void InitializeComponent()
          {
            this.components = new System.ComponentModel.Container();
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.ResumeLabel = new System.Windows.Forms.Label();
            this.YesButton = new System.Windows.Forms.Button();
            this.NoButton = new System.Windows.Forms.Button();
            this.SourceLabel = new System.Windows.Forms.Label { Location = new System.Drawing.Point(112, 152), Size = new System.Drawing.Size(336, 16) };
            this.SuspendLayout();
            // 
            // ImageLeft
            // 
            this.ImageLeft.Location = new System.Drawing.Point(8, 8);
            this.ImageLeft.Name = "ImageLeft";
            this.ImageLeft.Size = new System.Drawing.Size(96, 96);
            this.ImageLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ImageLeft.TabIndex = 0;
            this.ImageLeft.TabStop = false;
            // 
            // ResumeLabel
            // 
            this.ResumeLabel.Location = new System.Drawing.Point(112, 8);
            this.ResumeLabel.Name = "ResumeLabel";
            this.ResumeLabel.Size = new System.Drawing.Size(336, 96);
            this.ResumeLabel.TabIndex = 1;
            // 
            // YesButton
            // 
            this.YesButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.YesButton.Location = new System.Drawing.Point(296, 120);
            this.YesButton.Name = "YesButton";
            this.YesButton.Size = new System.Drawing.Size(72, 24);
            this.YesButton.TabIndex = 2;
            this.YesButton.Text = "Yes";
            this.YesButton.Click += new System.EventHandler(this.OnYesButton_Click);
            // 
            // NoButton
            // 
            this.NoButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.NoButton.Location = new System.Drawing.Point(376, 120);
            this.NoButton.Name = "NoButton";
            this.NoButton.Size = new System.Drawing.Size(72, 24);
            this.NoButton.TabIndex = 3;
            this.NoButton.Text = "No";
            this.NoButton.Click += new System.EventHandler(this.OnNoButton_Click);
            // 
            // SupportRequestResumePage
            // 
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.ResumeLabel);
            this.Controls.Add(this.YesButton);
            this.Controls.Add(this.NoButton);
            this.Controls.Add(this.SourceLabel);
            this.Size = new System.Drawing.Size(456, 220);
            this.Name = "SupportRequestResumePage";
            this.ResumeLayout(false);
          } // InitializeComponent

        #endregion

        #region wizzard pattern overrides

        /// <summary>
        /// title token
        /// </summary>
        public override string TitleToken => "SF_33";

        /// <summary>
        /// info token
        /// </summary>
        public override string InfoToken => "SF_34";

        /// <summary>
        /// gets called if we are entering a page
        /// </summary>
        /// <remarks>Either by clicking Next, clicking Back, or displayed based on the SelectedPage property.</remarks>
        public override void OnEnterPage()
          {
            // The two parameters are joined by a single line break; the Yes and No handlers later
            // replace this text with their own message.
            ResumeLabel.Text = "" + MC_Params.Params.GetProperty("ResumeLabel1") + "\n" + MC_Params.Params.GetProperty("ResumeLabel2");

            // IsResuming decides which pair of buttons is visible, so exactly one pair is offered.
            OkButton.Visible = IsResuming;
            SaveFormDataButton.Visible = IsResuming;
            YesButton.Visible = !IsResuming;
            NoButton.Visible = !IsResuming;
            SourceLabel.Text = Language.GetString("SF_16");
          } // OnEnterPage

        /// <summary>
        /// Gets called if we are clicking next
        /// </summary>
        /// <returns>True if we want to change pages</returns>
        public override bool OnLeavePage()
          {
            // Refusing here leaves navigation to the Yes and No handlers, which call
            // Owner.ShowNextPage or Owner.Finish.
            return false;
          } // OnLeavePage

        #endregion

        #region events

        private void OnNoButton_Click(object sender, EventArgs e)
          {
            Owner.ResumePage.Params.SetProperty("FileFound", "false");

            // DebugInfo
            string debugInfo = SupportMsg.SupportInfo.LongLogAnalyze;
            // The marker line is always appended, also when no message file exists.
            debugInfo += "\nFollowing UserMessage file found!...\n";

            WizzardParamsMsg oMCAgentParams = new WizzardParamsMsg();

            // Without an existing file, the default-constructed WizzardParamsMsg supplies the
            // monitor text that is appended below.
            if (!string.IsNullOrEmpty(SupportMsg.SupportInfo.SupportMessageFileName) && File.Exists(SupportMsg.SupportInfo.SupportMessageFileName))
              {
                // If Deserialize throws, the reader is closed and the file is not deleted.
                using (TextReader reader = File.OpenText(SupportMsg.SupportInfo.SupportMessageFileName))
                  {
                    XmlSerializer ser = new XmlSerializer(typeof(WizzardParamsMsg));
                    oMCAgentParams = (WizzardParamsMsg)ser.Deserialize(reader);
                  }
                File.Delete(SupportMsg.SupportInfo.SupportMessageFileName);
              } // if

            // Add Sample File List to debugInfo
            debugInfo += oMCAgentParams.Monitor.Params.ToString();

            // Set MCAgent Parameters into clipboard
            Clipboard.SetText(debugInfo);
            // Set only after the clipboard write; if SetText throws, the label change and Finish
            // are skipped.
            ResumeLabel.Text = Language.GetString("SF_37");
            Owner.Finish();
          } // OnNoButton_Click

        private void OnYesButton_Click(object sender, EventArgs e)
          {
            // Must be the last step!
            if (File.Exists(SupportMsg.SupportInfo.SupportMessageFileName))
              File.Delete(SupportMsg.SupportInfo.SupportMessageFileName);
            // Recorded after the delete, so a failing delete leaves FileFound unset and the page
            // in place.
            Owner.ResumePage.Params.SetProperty("FileFound", "true");
            ResumeLabel.Text = Language.GetString("SF_38");
            // On to the page of the new message.
            Owner.ShowNextPage();
          } // OnYesButton_Click

        #endregion
      } // SupportRequestResumePage
  } // namespace TORBENIX.Support.SupportRequest
