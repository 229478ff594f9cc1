/*
 * Gathers the customer's contact data and attachment choices for a support request. OnEnterPage
 * fills the text boxes and three check boxes from the shared SupportInfo. OnNextPage writes them
 * back through CollectInput before it validates, so SupportInfo holds the typed values even when
 * validation fails and the page stays open. Each attachment check box routes its change to
 * OnAttachmentChanged, which enables the file controls and shows the size of the chosen file.
 * Cancel leaves the page only when the user answers Yes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Wizzard;
using HS.Tools;

namespace TORBENIX.Support.SupportRequest {

    public class SupportRequestContactPage : SupportRequestPage {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox PersonalDataGroup;
        private System.Windows.Forms.TextBox EmailTextBox;
        private System.Windows.Forms.TextBox CityTextBox;
        private System.Windows.Forms.TextBox StreetTextBox;
        private System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Label EmailLabel;
        private System.Windows.Forms.Label CityLabel;
        private System.Windows.Forms.Label StreetLabel;
        private System.Windows.Forms.Label NameLabel;
        private System.Windows.Forms.Label TotalSizeText;
        private System.Windows.Forms.Label TotalSizeLabel;
        private System.Windows.Forms.GroupBox AddInfoGroupBox;
        private System.Windows.Forms.Label FileSizeLabel;
        private System.Windows.Forms.Button AddFileButton;
        private System.Windows.Forms.ComboBox FileSizeComboBox;
        private System.Windows.Forms.CheckBox AddScreenshot;
        private System.Windows.Forms.CheckBox AddProjectCheckBox;
        private System.Windows.Forms.CheckBox AddSysInfo;
        private System.Windows.Forms.CheckBox AddLogsCheckBox;
        /// <summary>
        /// Only this box decides whether the chosen file is counted in the size and listed in
        /// SupportInfo.Additionals.
        /// </summary>
        private System.Windows.Forms.CheckBox AddFileCheckBox;
        /// <summary>
        /// Holds the full path of the chosen file. It is the only place that path is kept, and it
        /// is read as a path for the size and for Additionals.
        /// </summary>
        private System.Windows.Forms.Label FilenameLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox ImageLeft;
        private System.Windows.Forms.ToolTip PageToolTip;
        private System.Windows.Forms.CheckBox AddDeviceFiles;

        /// <summary>
        /// Disposing components also releases PageToolTip, which was created with that container.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestContactPage));
            this.PersonalDataGroup = new System.Windows.Forms.GroupBox();
            this.EmailTextBox = new System.Windows.Forms.TextBox();
            this.CityTextBox = new System.Windows.Forms.TextBox();
            this.StreetTextBox = new System.Windows.Forms.TextBox();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.EmailLabel = new System.Windows.Forms.Label();
            this.CityLabel = new System.Windows.Forms.Label();
            this.StreetLabel = new System.Windows.Forms.Label();
            this.NameLabel = new System.Windows.Forms.Label();
            this.TotalSizeText = new System.Windows.Forms.Label();
            this.TotalSizeLabel = new System.Windows.Forms.Label();
            this.AddInfoGroupBox = new System.Windows.Forms.GroupBox();
            this.FileSizeLabel = new System.Windows.Forms.Label();
            this.AddFileButton = new System.Windows.Forms.Button();
            this.FileSizeComboBox = new System.Windows.Forms.ComboBox();
            this.AddScreenshot = new System.Windows.Forms.CheckBox();
            this.AddProjectCheckBox = new System.Windows.Forms.CheckBox();
            this.AddSysInfo = new System.Windows.Forms.CheckBox();
            this.AddLogsCheckBox = new System.Windows.Forms.CheckBox();
            this.AddFileCheckBox = new System.Windows.Forms.CheckBox();
            this.FilenameLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.PageToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.AddDeviceFiles = new System.Windows.Forms.CheckBox();
            this.PersonalDataGroup.SuspendLayout();
            this.AddInfoGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // PersonalDataGroup
            // 
            this.PersonalDataGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PersonalDataGroup.BackColor = System.Drawing.SystemColors.Window;
            this.PersonalDataGroup.Controls.Add(this.EmailTextBox);
            this.PersonalDataGroup.Controls.Add(this.CityTextBox);
            this.PersonalDataGroup.Controls.Add(this.StreetTextBox);
            this.PersonalDataGroup.Controls.Add(this.NameTextBox);
            this.PersonalDataGroup.Controls.Add(this.EmailLabel);
            this.PersonalDataGroup.Controls.Add(this.CityLabel);
            this.PersonalDataGroup.Controls.Add(this.StreetLabel);
            this.PersonalDataGroup.Controls.Add(this.NameLabel);
            resources.ApplyResources(this.PersonalDataGroup, "PersonalDataGroup");
            this.PersonalDataGroup.ForeColor = System.Drawing.SystemColors.WindowText;
            this.PersonalDataGroup.Name = "PersonalDataGroup";
            this.PersonalDataGroup.TabStop = false;
            // 
            // EmailTextBox
            // 
            this.EmailTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.EmailTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.EmailTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            resources.ApplyResources(this.EmailTextBox, "EmailTextBox");
            this.EmailTextBox.Name = "EmailTextBox";
            // 
            // CityTextBox
            // 
            this.CityTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CityTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.CityTextBox, "CityTextBox");
            this.CityTextBox.Name = "CityTextBox";
            // 
            // StreetTextBox
            // 
            this.StreetTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.StreetTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.StreetTextBox, "StreetTextBox");
            this.StreetTextBox.Name = "StreetTextBox";
            // 
            // NameTextBox
            // 
            this.NameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.NameTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.NameTextBox, "NameTextBox");
            this.NameTextBox.Name = "NameTextBox";
            // 
            // EmailLabel
            // 
            this.EmailLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.EmailLabel, "EmailLabel");
            this.EmailLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.EmailLabel.Name = "EmailLabel";
            // 
            // CityLabel
            // 
            this.CityLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.CityLabel, "CityLabel");
            this.CityLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.CityLabel.Name = "CityLabel";
            // 
            // StreetLabel
            // 
            this.StreetLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.StreetLabel, "StreetLabel");
            this.StreetLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.StreetLabel.Name = "StreetLabel";
            // 
            // NameLabel
            // 
            this.NameLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.NameLabel, "NameLabel");
            this.NameLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.NameLabel.Name = "NameLabel";
            // 
            // TotalSizeText
            // 
            this.TotalSizeText.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.TotalSizeText, "TotalSizeText");
            this.TotalSizeText.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TotalSizeText.Name = "TotalSizeText";
            // 
            // TotalSizeLabel
            // 
            this.TotalSizeLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.TotalSizeLabel, "TotalSizeLabel");
            this.TotalSizeLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TotalSizeLabel.Name = "TotalSizeLabel";
            // 
            // AddInfoGroupBox
            // 
            this.AddInfoGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AddInfoGroupBox.BackColor = System.Drawing.SystemColors.Window;
            this.AddInfoGroupBox.Controls.Add(this.AddDeviceFiles);
            this.AddInfoGroupBox.Controls.Add(this.TotalSizeText);
            this.AddInfoGroupBox.Controls.Add(this.TotalSizeLabel);
            this.AddInfoGroupBox.Controls.Add(this.FileSizeLabel);
            this.AddInfoGroupBox.Controls.Add(this.AddFileButton);
            this.AddInfoGroupBox.Controls.Add(this.FileSizeComboBox);
            this.AddInfoGroupBox.Controls.Add(this.AddScreenshot);
            this.AddInfoGroupBox.Controls.Add(this.AddProjectCheckBox);
            this.AddInfoGroupBox.Controls.Add(this.AddSysInfo);
            this.AddInfoGroupBox.Controls.Add(this.AddLogsCheckBox);
            this.AddInfoGroupBox.Controls.Add(this.AddFileCheckBox);
            this.AddInfoGroupBox.Controls.Add(this.FilenameLabel);
            this.AddInfoGroupBox.Controls.Add(this.label1);
            resources.ApplyResources(this.AddInfoGroupBox, "AddInfoGroupBox");
            this.AddInfoGroupBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.AddInfoGroupBox.Name = "AddInfoGroupBox";
            this.AddInfoGroupBox.TabStop = false;
            // 
            // FileSizeLabel
            // 
            this.FileSizeLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.FileSizeLabel, "FileSizeLabel");
            this.FileSizeLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FileSizeLabel.Name = "FileSizeLabel";
            // 
            // AddFileButton
            // 
            resources.ApplyResources(this.AddFileButton, "AddFileButton");
            this.AddFileButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.AddFileButton.Name = "AddFileButton";
            this.AddFileButton.UseVisualStyleBackColor = true;
            this.AddFileButton.Click += new System.EventHandler(this.OnAddFileButton_Click);
            // 
            // FileSizeComboBox
            // 
            this.FileSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.FileSizeComboBox, "FileSizeComboBox");
            this.FileSizeComboBox.Name = "FileSizeComboBox";
            // 
            // AddScreenshot
            // 
            resources.ApplyResources(this.AddScreenshot, "AddScreenshot");
            this.AddScreenshot.BackColor = System.Drawing.SystemColors.Window;
            this.AddScreenshot.Name = "AddScreenshot";
            this.AddScreenshot.UseVisualStyleBackColor = false;
            this.AddScreenshot.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // AddProjectCheckBox
            // 
            resources.ApplyResources(this.AddProjectCheckBox, "AddProjectCheckBox");
            this.AddProjectCheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.AddProjectCheckBox.Name = "AddProjectCheckBox";
            this.AddProjectCheckBox.UseVisualStyleBackColor = false;
            this.AddProjectCheckBox.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // AddSysInfo
            // 
            resources.ApplyResources(this.AddSysInfo, "AddSysInfo");
            this.AddSysInfo.BackColor = System.Drawing.SystemColors.Window;
            this.AddSysInfo.Name = "AddSysInfo";
            this.AddSysInfo.UseVisualStyleBackColor = false;
            this.AddSysInfo.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // AddLogsCheckBox
            // 
            resources.ApplyResources(this.AddLogsCheckBox, "AddLogsCheckBox");
            this.AddLogsCheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.AddLogsCheckBox.Name = "AddLogsCheckBox";
            this.AddLogsCheckBox.UseVisualStyleBackColor = false;
            this.AddLogsCheckBox.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // AddFileCheckBox
            // 
            resources.ApplyResources(this.AddFileCheckBox, "AddFileCheckBox");
            this.AddFileCheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.AddFileCheckBox.Name = "AddFileCheckBox";
            this.AddFileCheckBox.UseVisualStyleBackColor = false;
            this.AddFileCheckBox.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // FilenameLabel
            // 
            this.FilenameLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.FilenameLabel, "FilenameLabel");
            this.FilenameLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.FilenameLabel.Name = "FilenameLabel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Window;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Name = "label1";
            // 
            // ImageLeft
            // 
            this.ImageLeft.Image = global::TORBENIX.TORBENIXResources.ImageManager.GetImage("Gui/Dialogs.WizzardWatermark");
            resources.ApplyResources(this.ImageLeft, "ImageLeft");
            this.ImageLeft.Name = "ImageLeft";
            this.ImageLeft.TabStop = false;
            // 
            // PageToolTip
            // 
            this.PageToolTip.ToolTipTitle = "Guide";
            // 
            // AddDeviceFiles
            // 
            resources.ApplyResources(this.AddDeviceFiles, "AddDeviceFiles");
            this.AddDeviceFiles.BackColor = System.Drawing.SystemColors.Window;
            this.AddDeviceFiles.Name = "AddDeviceFiles";
            this.AddDeviceFiles.UseVisualStyleBackColor = false;
            this.AddDeviceFiles.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // SupportRequestContactPage
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.AddInfoGroupBox);
            this.Controls.Add(this.PersonalDataGroup);
            resources.ApplyResources(this, "$this");
            this.Name = "SupportRequestContactPage";
            this.PersonalDataGroup.ResumeLayout(false);
            this.PersonalDataGroup.PerformLayout();
            this.AddInfoGroupBox.ResumeLayout(false);
            this.AddInfoGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public SupportRequestContactPage() {
            this.InitializeComponent();
        }


        public override string TitleToken {
            get { return ApplicationTextManager.GetString("V.Support.Request.Page.Contact.Title"); }
        }

        public override string InfoToken {
            get { return ApplicationTextManager.GetString("V.Support.Request.Page.Contact.Info"); }
        }

        /// <summary>
        /// Setting Checked to a value it already has raises no CheckedChanged, so
        /// OnAttachmentChanged is called here to make sure the enabled states and the size match
        /// the loaded values. CheckEmailAddress marks an empty or invalid address as soon as the
        /// page opens.
        /// </summary>
        public override void OnEnterPage() {
            NameTextBox.Text = SupportInfo.CustomerName;
            StreetTextBox.Text = SupportInfo.CustomerAddress;
            CityTextBox.Text = SupportInfo.CustomerCity;
            EmailTextBox.Text = SupportInfo.CustomerEmail;
            AddLogsCheckBox.Checked = SupportInfo.IsEMailLogAdded;
            AddProjectCheckBox.Checked = SupportInfo.IsProjectAdded;
            AddSysInfo.Checked = SupportInfo.IsInfoAdded;

            this.OnAttachmentChanged(this, EventArgs.Empty);
            CheckEmailAddress();
        }

        /// <summary>
        /// CollectInput comes first on purpose: values typed on this page are kept in SupportInfo
        /// whether or not they pass validation.
        /// </summary>
        public override bool OnNextPage() {
            this.CollectInput();

            if (this.ValidateInput() == false) {
                base.ShowError(ApplicationTextManager.GetString("V.Support.Request.Contact.Error.MissingData.Title"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when the user answers Yes; any other answer keeps the page open.
        /// </summary>
        public override bool OnCancelPage() {
            string message = ApplicationTextManager.GetString("V.Support.Request.Contact.Exit.Message");
            string title = ApplicationTextManager.GetString("V.Support.Request.Contact.Exit.Title");

            if (System.Windows.Forms.MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes) {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Checks email, then name, then street, then city, and returns at the first failure. The
        /// fields after the failing one keep whatever error marking they had before.
        /// </summary>
        private bool ValidateInput() {
            if (this.CheckEmailAddress() == false) {
                return false;
            }
            if (this.NameTextBox.Text.Length == 0) {
                this.MarkErrorForControl(this.NameTextBox, true);
                return false;
            }
            else {
                this.MarkErrorForControl(this.NameTextBox, false);
            }

            if (this.StreetTextBox.Text.Length == 0) {
                this.MarkErrorForControl(this.StreetTextBox, true);
                return false;
            }
            else {
                this.MarkErrorForControl(this.StreetTextBox, false);
            }

            if (this.CityTextBox.Text.Length == 0) {
                this.MarkErrorForControl(this.CityTextBox, true);
                return false;
            }
            else {
                this.MarkErrorForControl(this.CityTextBox, false);
            }
            return true;
        }

        protected bool CheckEmailAddress() {
            int index = EmailTextBox.Text.IndexOf('@');
            if ((EmailTextBox.Text.Length == 0) || (index < 0) || (index == (EmailTextBox.Text.Length - 1))) {
                MarkErrorForControl(EmailTextBox, true);
                return false;
            }
            MarkErrorForControl(EmailTextBox, false);
            return true;
        }


        private void CollectInput() {
            SupportInfo.CustomerName = NameTextBox.Text;
            SupportInfo.CustomerAddress = StreetTextBox.Text;
            SupportInfo.CustomerCity = CityTextBox.Text;
            SupportInfo.CustomerEmail = EmailTextBox.Text;

            SupportInfo.IsEMailLogAdded = AddLogsCheckBox.Checked;
            SupportInfo.IsProjectAdded = AddProjectCheckBox.Checked;
            SupportInfo.IsInfoAdded = AddSysInfo.Checked;

            // Each Next collects anew: the file chosen is listed once.
            SupportInfo.Additionals.RemoveAll(a => a.Key == "Datei");
            // A checked box with no file chosen adds nothing.
            if ((AddFileCheckBox.Checked == true) && (FilenameLabel.Text.Length > 0)) {
                SupportInfo.Additionals.Add(new KeyValuePair<string, string>("Datei", FilenameLabel.Text));
            }
        }

        /// <summary>
        /// Only the chosen file is counted, and only if the box is checked and the path exists. The
        /// other check boxes change nothing in the total.
        /// </summary>
        private void OnAttachmentChanged(object sender, EventArgs e) {
            AddFileButton.Enabled = AddFileCheckBox.Checked;
            FilenameLabel.Enabled = AddFileCheckBox.Checked;
            FileSizeComboBox.Enabled = AddFileCheckBox.Checked;

            long totalSize = 0;
            if ((AddFileCheckBox.Checked == true) && System.IO.File.Exists(FilenameLabel.Text)) {
                totalSize += new System.IO.FileInfo(FilenameLabel.Text).Length;
            }
            // Integer division drops the remainder. For example, 1536 bytes shows "1 KB", and any
            // file under 1024 bytes shows "0 KB".
            TotalSizeText.Text = (totalSize / 1024).ToString() + " KB";
        }

        private void OnAddFileButton_Click(object sender, EventArgs e) {
            using (OpenFileDialog openFileDialog = new OpenFileDialog()) {
                // Puts the process's current directory back after the dialog closes, so browsing
                // here does not move it.
                openFileDialog.RestoreDirectory = true;
                if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    FilenameLabel.Text = openFileDialog.FileName;
                    // Checking the box raises OnAttachmentChanged only if it was unchecked. The
                    // explicit call after it updates the size when the box was already checked and
                    // only the file changed.
                    AddFileCheckBox.Checked = true;
                    this.OnAttachmentChanged(sender, e);
                }
            }
        }
    }
}
