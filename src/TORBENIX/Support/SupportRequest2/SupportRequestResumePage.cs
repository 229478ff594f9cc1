/*
 * Asks whether a project file should go with the support request and records the answer in the
 * shared SupportInfo. No clears IsProjectAdded and advances the wizard at once. Yes sets the flag,
 * lets the user pick a .pro file and loads it through ProjectInfo as a check. It stores the path
 * and advances only when that load succeeds; otherwise it shows an error carrying the loader's
 * LastError. OnEnterPage shows the path already chosen in a read-only box.
 */
using System;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Wizzard;
using TORBENIX.Projects;
using TORBENIX.Core.Projects;
using HS.Tools;

namespace TORBENIX.Support.SupportRequest2 {

    public class SupportRequestResumePage : SupportRequestPage {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolTip FormToolTip;
        private System.Windows.Forms.Label ResumeLabel;
        private System.Windows.Forms.Button YesButton;
        private System.Windows.Forms.Button NoButton;
        private System.Windows.Forms.TextBox textBoxAdditionalComment;
        private System.Windows.Forms.PictureBox ImageLeft;

        public SupportRequestResumePage() {
            this.InitializeComponent();
        }


        public override string TitleToken {
            get {
                return ApplicationTextManager.GetString("V.Support.Request.ResumePage.Title");
            }
        }

        public override string InfoToken {
            get {
                return ApplicationTextManager.GetString("V.Support.Request.ResumePage.Info");
            }
        }


        public override void OnEnterPage() {
            // The project attached so far (when the page is entered again).
            textBoxAdditionalComment.Text = SupportInfo.IsProjectAdded ? SupportInfo.ProjectPath : "";
        }

        /// <summary>
        /// Returns false on every call; on this page the moves forward come from the ShowNextPage
        /// calls in the Yes and No handlers.
        /// </summary>
        public override bool OnLeavePage() {
            return false;
        }


        private void OnNoButton_Click(object sender, System.EventArgs e) {
            SupportInfo.IsProjectAdded = false;
            ((WizzardForm) ParentForm).ShowNextPage();
        }

        private void OnYesButton_Click(object sender, System.EventArgs e) {
            // The flag is set before the dialog opens, so a cancelled dialog or a file that fails
            // to load leaves IsProjectAdded true while the page stays where it is.
            SupportInfo.IsProjectAdded = true;

            using (OpenFileDialog openFileDialog = new OpenFileDialog()) {
                openFileDialog.Filter = "(*.pro)|*.pro";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    ProjectInfo project = new ProjectInfo();
                    // Loading into a throwaway ProjectInfo only tests the file; the path is kept,
                    // not the loaded object.
                    if (project.LoadFromFile(openFileDialog.FileName) == true) {
                        SupportInfo.ProjectPath = openFileDialog.FileName;
                        ((WizzardForm) ParentForm).ShowNextPage();
                    }
                    else {
                        Error error = new Error();
                        error.Message = ApplicationTextManager.GetString("V.Support.Request.Resume.Error.InvalidProjectFile");
                        error.Details = project.LastError;
                    
                        base.ShowError(error);
                    }
                }
            }
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestResumePage));
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ResumeLabel = new System.Windows.Forms.Label();
            this.YesButton = new System.Windows.Forms.Button();
            this.NoButton = new System.Windows.Forms.Button();
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.textBoxAdditionalComment = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // ResumeLabel
            // 
            this.ResumeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ResumeLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.ResumeLabel, "ResumeLabel");
            this.ResumeLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ResumeLabel.Name = "ResumeLabel";
            // 
            // YesButton
            // 
            resources.ApplyResources(this.YesButton, "YesButton");
            this.YesButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.YesButton.Name = "YesButton";
            this.YesButton.UseVisualStyleBackColor = true;
            this.YesButton.Click += new System.EventHandler(this.OnYesButton_Click);
            // 
            // NoButton
            // 
            resources.ApplyResources(this.NoButton, "NoButton");
            this.NoButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.NoButton.Name = "NoButton";
            this.NoButton.UseVisualStyleBackColor = true;
            this.NoButton.Click += new System.EventHandler(this.OnNoButton_Click);
            // 
            // ImageLeft
            // 
            this.ImageLeft.Image = global::TORBENIX.TORBENIXResources.ImageManager.GetImage("Gui/Dialogs.WizzardWatermark");
            resources.ApplyResources(this.ImageLeft, "ImageLeft");
            this.ImageLeft.Name = "ImageLeft";
            this.ImageLeft.TabStop = false;
            // 
            // textBoxAdditionalComment
            // 
            this.textBoxAdditionalComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxAdditionalComment.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxAdditionalComment.ImeMode = System.Windows.Forms.ImeMode.Disable;
            resources.ApplyResources(this.textBoxAdditionalComment, "textBoxAdditionalComment");
            this.textBoxAdditionalComment.Multiline = true;
            this.textBoxAdditionalComment.Name = "textBoxAdditionalComment";
            this.textBoxAdditionalComment.ReadOnly = true;
            // 
            // SupportRequestResumePage
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.textBoxAdditionalComment);
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.NoButton);
            this.Controls.Add(this.YesButton);
            this.Controls.Add(this.ResumeLabel);
            resources.ApplyResources(this, "$this");
            this.Name = "SupportRequestResumePage";
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
