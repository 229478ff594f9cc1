/*
 * Wizard page where the user enters contact details and chooses what to attach. It shows a running
 * size total and checks the size before the page can be left. OnEnterPage calls LoadInput, which
 * fills the controls from SupportHandler and Support and loads the SMTP settings while no host is
 * set. Checkbox changes and the add-file button recompute the KB total in OnAttachmentChanged. The
 * chosen file's full path is kept in FilenameLabel.Tag. OnNextPage runs ValidateInput, which
 * checks the e-mail address, then name, street and city, then the summed size against the limit.
 * Only when that passes are the choices written back to SupportHandler and Support.AttachmentFile.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using System.Collections.Generic;

using TORBENIX.GuiTools;
using TORBENIX.GuiTools.Dialog;
using TORBENIX.Core;
using TORBENIX.Core.Projects;
using TORBENIX.Core.Support;
using TORBENIX.Core.Services;
using TORBENIX.Support.SupportRequest;
using TORBENIX.Conversion;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>
    /// Summary description for SupportRequestContactPage.
    /// </summary>
    public class SupportRequestContactPage : SupportRequestPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox EmailTextBox;
        private System.Windows.Forms.TextBox CityTextBox;
        private System.Windows.Forms.TextBox StreetTextBox;
        private System.Windows.Forms.TextBox NameTextBox;
        private System.Windows.Forms.Label EmailLabel;
        private System.Windows.Forms.Label CityLabel;
        private System.Windows.Forms.Label StreetLabel;
        private System.Windows.Forms.Label NameLabel;
        /// <summary>
        /// Shows the KB total computed by OnAttachmentChanged.
        /// </summary>
        private System.Windows.Forms.Label TotalSizeText;
        private System.Windows.Forms.Label TotalSizeLabel;
        private System.Windows.Forms.Label FileSizeLabel;
        private System.Windows.Forms.Button AddFileButton;
        /// <summary>
        /// Holds the size limit. LoadInput fills it from Support.AttachmentsSize, and ValidateInput
        /// reads it back as a number of KB.
        /// </summary>
        private System.Windows.Forms.ComboBox FileSizeComboBox;

        /// <summary>
        /// AddScreenshot, AddProjectCheckBox, AddLogsCheckBox, AddFileCheckBox and AddDeviceFiles
        /// are wired to OnAttachmentChanged. AddSysInfo is not, so its state only counts when one
        /// of the others triggers a recount.
        /// </summary>
        private System.Windows.Forms.CheckBox AddScreenshot;
        private System.Windows.Forms.CheckBox AddProjectCheckBox;
        private System.Windows.Forms.CheckBox AddSysInfo;
        private System.Windows.Forms.CheckBox AddLogsCheckBox;
        private System.Windows.Forms.CheckBox AddFileCheckBox;
        /// <summary>
        /// Text shows only the file name. Tag holds the full path used for the size sums and for
        /// Support.AttachmentFile.
        /// </summary>
        private System.Windows.Forms.Label FilenameLabel;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox ImageLeft;
        private System.Windows.Forms.ToolTip PageToolTip;
        private System.Windows.Forms.CheckBox AddDeviceFiles;
        /// <summary>
        /// The click handler parses this label's Text with FileHelper.FindLink rather than reading
        /// the data of the clicked link.
        /// </summary>
        private System.Windows.Forms.LinkLabel linkHelp;
        /// <summary>
        /// Disposing components also releases PageToolTip, which was created with that container.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestContactPage));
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
            this.linkHelp = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // EmailTextBox
            // 
            resources.ApplyResources(this.EmailTextBox, "EmailTextBox");
            this.EmailTextBox.Name = "EmailTextBox";
            // 
            // CityTextBox
            // 
            resources.ApplyResources(this.CityTextBox, "CityTextBox");
            this.CityTextBox.Name = "CityTextBox";
            // 
            // StreetTextBox
            // 
            resources.ApplyResources(this.StreetTextBox, "StreetTextBox");
            this.StreetTextBox.Name = "StreetTextBox";
            // 
            // NameTextBox
            // 
            resources.ApplyResources(this.NameTextBox, "NameTextBox");
            this.NameTextBox.Name = "NameTextBox";
            // 
            // EmailLabel
            // 
            resources.ApplyResources(this.EmailLabel, "EmailLabel");
            this.EmailLabel.ForeColor = System.Drawing.Color.Navy;
            this.EmailLabel.Name = "EmailLabel";
            // 
            // CityLabel
            // 
            resources.ApplyResources(this.CityLabel, "CityLabel");
            this.CityLabel.ForeColor = System.Drawing.Color.Navy;
            this.CityLabel.Name = "CityLabel";
            // 
            // StreetLabel
            // 
            resources.ApplyResources(this.StreetLabel, "StreetLabel");
            this.StreetLabel.ForeColor = System.Drawing.Color.Navy;
            this.StreetLabel.Name = "StreetLabel";
            // 
            // NameLabel
            // 
            resources.ApplyResources(this.NameLabel, "NameLabel");
            this.NameLabel.ForeColor = System.Drawing.Color.Navy;
            this.NameLabel.Name = "NameLabel";
            // 
            // TotalSizeText
            // 
            resources.ApplyResources(this.TotalSizeText, "TotalSizeText");
            this.TotalSizeText.Name = "TotalSizeText";
            // 
            // TotalSizeLabel
            // 
            resources.ApplyResources(this.TotalSizeLabel, "TotalSizeLabel");
            this.TotalSizeLabel.ForeColor = System.Drawing.Color.Navy;
            this.TotalSizeLabel.Name = "TotalSizeLabel";
            // 
            // FileSizeLabel
            // 
            resources.ApplyResources(this.FileSizeLabel, "FileSizeLabel");
            this.FileSizeLabel.ForeColor = System.Drawing.Color.Navy;
            this.FileSizeLabel.Name = "FileSizeLabel";
            // 
            // AddFileButton
            // 
            resources.ApplyResources(this.AddFileButton, "AddFileButton");
            this.AddFileButton.Name = "AddFileButton";
            this.AddFileButton.Click += new System.EventHandler(this.OnAddFileButton_Click);
            // 
            // FileSizeComboBox
            // 
            resources.ApplyResources(this.FileSizeComboBox, "FileSizeComboBox");
            this.FileSizeComboBox.Items.AddRange(new object[] {
            resources.GetString("FileSizeComboBox.Items"),
            resources.GetString("FileSizeComboBox.Items1"),
            resources.GetString("FileSizeComboBox.Items2"),
            resources.GetString("FileSizeComboBox.Items3"),
            resources.GetString("FileSizeComboBox.Items4"),
            resources.GetString("FileSizeComboBox.Items5"),
            resources.GetString("FileSizeComboBox.Items6"),
            resources.GetString("FileSizeComboBox.Items7"),
            resources.GetString("FileSizeComboBox.Items8"),
            resources.GetString("FileSizeComboBox.Items9"),
            resources.GetString("FileSizeComboBox.Items10"),
            resources.GetString("FileSizeComboBox.Items11")});
            this.FileSizeComboBox.Name = "FileSizeComboBox";
            // 
            // AddScreenshot
            // 
            resources.ApplyResources(this.AddScreenshot, "AddScreenshot");
            this.AddScreenshot.Name = "AddScreenshot";
            this.AddScreenshot.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // AddProjectCheckBox
            // 
            resources.ApplyResources(this.AddProjectCheckBox, "AddProjectCheckBox");
            this.AddProjectCheckBox.Name = "AddProjectCheckBox";
            this.AddProjectCheckBox.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // AddSysInfo
            // 
            resources.ApplyResources(this.AddSysInfo, "AddSysInfo");
            this.AddSysInfo.Checked = true;
            this.AddSysInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AddSysInfo.Name = "AddSysInfo";
            // 
            // AddLogsCheckBox
            // 
            resources.ApplyResources(this.AddLogsCheckBox, "AddLogsCheckBox");
            this.AddLogsCheckBox.Checked = true;
            this.AddLogsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AddLogsCheckBox.Name = "AddLogsCheckBox";
            this.AddLogsCheckBox.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // AddFileCheckBox
            // 
            resources.ApplyResources(this.AddFileCheckBox, "AddFileCheckBox");
            this.AddFileCheckBox.Name = "AddFileCheckBox";
            this.AddFileCheckBox.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // FilenameLabel
            // 
            resources.ApplyResources(this.FilenameLabel, "FilenameLabel");
            this.FilenameLabel.ForeColor = System.Drawing.Color.Navy;
            this.FilenameLabel.Name = "FilenameLabel";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // ImageLeft
            // 
            resources.ApplyResources(this.ImageLeft, "ImageLeft");
            this.ImageLeft.BackColor = System.Drawing.SystemColors.Control;
            this.ImageLeft.Name = "ImageLeft";
            this.ImageLeft.TabStop = false;
            // 
            // PageToolTip
            // 
            this.PageToolTip.AutoPopDelay = 7500;
            this.PageToolTip.InitialDelay = 500;
            this.PageToolTip.ReshowDelay = 500;
            this.PageToolTip.ShowAlways = true;
            // 
            // AddDeviceFiles
            // 
            resources.ApplyResources(this.AddDeviceFiles, "AddDeviceFiles");
            this.AddDeviceFiles.Name = "AddDeviceFiles";
            this.AddDeviceFiles.CheckedChanged += new System.EventHandler(this.OnAttachmentChanged);
            // 
            // linkHelp
            // 
            resources.ApplyResources(this.linkHelp, "linkHelp");
            this.linkHelp.Links.AddRange(new System.Windows.Forms.LinkLabel.Link[] {
            new System.Windows.Forms.LinkLabel.Link(0, ((int)(resources.GetObject("linkHelp.Links"))), "https://www.helpcenter.example/"),
            new System.Windows.Forms.LinkLabel.Link(11, 9, "files:LOGS/BackupsLastError"),
            new System.Windows.Forms.LinkLabel.Link(21, 60, "files:LOGS/BackupsLastOutput")});
            this.linkHelp.Name = "linkHelp";
            this.linkHelp.TabStop = true;
            this.linkHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHelp_LinkClicked);
            // 
            // SupportRequestContactPage
            // 
            this.Controls.Add(this.linkHelp);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.EmailTextBox);
            this.Controls.Add(this.CityTextBox);
            this.Controls.Add(this.StreetTextBox);
            this.Controls.Add(this.NameTextBox);
            this.Controls.Add(this.EmailLabel);
            this.Controls.Add(this.CityLabel);
            this.Controls.Add(this.StreetLabel);
            this.Controls.Add(this.NameLabel);
            this.Controls.Add(this.TotalSizeText);
            this.Controls.Add(this.TotalSizeLabel);
            this.Controls.Add(this.FileSizeLabel);
            this.Controls.Add(this.AddFileButton);
            this.Controls.Add(this.FileSizeComboBox);
            this.Controls.Add(this.AddScreenshot);
            this.Controls.Add(this.AddProjectCheckBox);
            this.Controls.Add(this.AddSysInfo);
            this.Controls.Add(this.AddLogsCheckBox);
            this.Controls.Add(this.AddFileCheckBox);
            this.Controls.Add(this.FilenameLabel);
            this.Controls.Add(this.AddDeviceFiles);
            this.Name = "SupportRequestContactPage";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Contact page of the wizard: it collects sender details and attachment choices and checks
        /// the combined attachment size against the limit chosen in FileSizeComboBox.
        /// </summary>
        public SupportRequestContactPage()
        {
            InitializeComponent();
        }

        public override string TitleToken
        {
            get
            {
                return "Support.SupportRequestContactPage.TitleToken";
            }
        }

        public override string InfoToken
        {
            get
            {
                return "Support.SupportRequestContactPage.InfoToken";
            }
        }

        /// <summary>
        /// LoadInput runs on every entry, so returning to this page reloads the checkboxes and
        /// fields from SupportHandler and Support state.
        /// </summary>
        public override void OnEnterPage()
        {
            LoadInput();
            ImageLeft.Image = VRImages.GetImage("SupportRequest4");
            // LoadInput runs before the base call, so the controls already hold the stored values
            // when base.OnEnterPage runs.
            base.OnEnterPage();
        }

        /// <summary>
        /// The wait cursor is restored in the finally block, so it is reset both when validation
        /// fails and when it throws.
        /// </summary>
        public override bool OnNextPage()
        {
            try
            {
                // The wait cursor covers validation, which may read the sizes of many log, project
                // and device files.
                Editor.Cursor = Cursors.WaitCursor;
                if (!ValidateInput())
                    return false;

                // What goes with the request, as chosen here (and shown again on the next entry).
                SupportHandler.AddScreenshot = AddScreenshot.Checked;
                SupportHandler.AddProject = AddProjectCheckBox.Checked;
                SupportHandler.AddDeviceFiles = AddDeviceFiles.Checked;
                SupportHandler.AddLib = AddLogsCheckBox.Checked;
                SupportHandler.AddFile = AddFileCheckBox.Checked;
                // The as cast gives null when no file was picked. The path is stored even if
                // AddFileCheckBox is unchecked.
                Support.AttachmentFile = FilenameLabel.Tag as string;
                return true;
            }
            finally
            {
                Editor.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Cancelling is always allowed. The border style is set back to FixedSingle, as the
        /// collect page does after collection.
        /// </summary>
        public override bool OnCancelPage()
        {
            Editor.Style = FormBorderStyle.FixedSingle;
            return true;
        }

        /// <summary>
        /// Returns false to keep the wizard on this page. E-mail is checked first, then the name,
        /// street and city fields; sizes are compared only when all of them pass.
        /// </summary>
        private bool ValidateInput()
        {
            // An early return here leaves SenderName, Street and City in Support at their earlier
            // values.
            if (!CheckEmailAddress())
                return false;

            // IsBlocked is cleared before the three field checks, so a failure on any one of them
            // shows up in the check below.
            Support.IsBlocked = false;
            // All three fields are validated even after one fails, so each gets its own check
            // before IsBlocked is read.
            Support.SenderName = Support.ValidateControlInput(NameTextBox, "Support.SupportRequestContactPage.EmailTextBox.Error.EmailUser");
            Support.Street = Support.ValidateControlInput(StreetTextBox,  "Support.SupportRequestContactPage.EmailTextBox.Error.EmailUser");
            Support.City = Support.ValidateControlInput(CityTextBox, "Support.SupportRequestContactPage.EmailTextBox.Error.EmailUser");

            if (Support.IsBlocked)
                return false;

            // user input size
            float attachmentsMax = (float)Convert.ToDouble(Support.GetControlValue(FileSizeComboBox, "10"));
            // A limit of 0 means no limit. float.MaxValue makes the size comparison below always
            // false.
            if (attachmentsMax == 0)
                attachmentsMax = float.MaxValue;
            
            // calculate attachments size
            float attachmentsSize = 0;
            // Sizes are summed in KB; an attachment counts once its file is chosen.
            if (AddScreenshot.Checked)
                attachmentsSize += Support.ScreenshotFile.FileSize / 1024f;

            // File.Exists returns false for a null path, so an unset Tag adds nothing here.
            if (AddFileCheckBox.Checked && File.Exists(FilenameLabel.Tag as string))
                attachmentsSize += new FileInfo(FilenameLabel.Tag.ToString()).Length / 1024f;
            
            if (AddLogsCheckBox.Checked)
            {
                foreach (string logFile in Editor.Helper.LogFiles)
                    attachmentsSize += FileSupport.GetArchiveEntrySize(Editor.Helper.LogFilePath + "/" + logFile) / 1024f;

                // The other-module log is added once on top of every file listed in LogFiles.
                attachmentsSize += FileSupport.GetArchiveEntrySize(Application.AppInfoDir + "/" + Application.OtherModuleLogFileName) / 1024f;
            }

            if (AddProjectCheckBox.Checked)
            {
                // A project with a file name is measured file by file. An unsaved project only
                // counts when the editor's handler is the application handler.
                if (Editor.Core.FileName != null && Editor.Core.FileName.Length > 0)
                {
                    // Each project file is measured with the same archive-entry size call used for
                    // the logs.
                    foreach (string file in Editor.Core.Projects.GetProjectFiles())
                        attachmentsSize += FileSupport.GetArchiveEntrySize(file) / 1024f;
                }
                else if(Editor.Handler == Application.Handler)
                {
                    attachmentsSize += Editor.Core.ProjectInfo.Size / 1024f;
                }
            }

            // deviceFilesChecked is read again in the oversize test below.
            bool deviceFilesChecked = AddDeviceFiles.Checked;
            if (deviceFilesChecked)
            {
                foreach (SupportInfoDevice device in Editor.SupportInfo.Devices)
                {
                    // BaseDirectoryFilesSize is read by the same index as BaseDirectoryFiles, so
                    // the two lists must be equal in length and in the same order.
                    if (device.BaseDirectoryName != null && device.BaseDirectoryFiles != null && device.BaseDirectoryFiles.Count > 0)
                    {
                        int i = 0;
                        foreach (string file in device.BaseDirectoryFiles)
                        {
                            // Each listed file adds its recorded size, for example 2048 adds 2 KB.
                            // The file names themselves are not used.
                            attachmentsSize += (device.BaseDirectoryFilesSize[i] / 1024f);
                            i++;
                        }
                    }

                    if (device.TopDirectoryName != null && device.TopDirectoryFiles != null && device.TopDirectoryFiles.Count > 0)
                    {
                        int i = 0;
                        foreach (string file in device.TopDirectoryFiles)
                        {
                            attachmentsSize += (device.TopDirectoryFilesSize[i] / 1024f);
                            i++;
                        }
                    }
                }
            }

            // An oversize request can go ahead after a Yes only when the project, log or device
            // files are included. Otherwise focus moves to the limit box and the page stays.
            if (attachmentsSize > attachmentsMax)
            {
                if (AddProjectCheckBox.Checked || AddLogsCheckBox.Checked || deviceFilesChecked)
                {
                    // The values are converted from KB to MB for display, for example 15360 KB is
                    // shown as 15.00 MB.
                    string message = Support.GetInfo("Support.SupportRequestContactPage.EmailTextBox.Error.SizeExceededMinMax",
                        "Files Size: " + (attachmentsSize / 1024f).ToString("f2") + " MB\n" +
                        "Maximal Files Size: " + (attachmentsMax / 1024f).ToString("f2") + " MB");

                    // No is the default button. Answering No keeps the page; Yes lets validation
                    // fall through to return true.
                    if (!MessageForm.Show(Editor, message, Application.Name, VRIcons.Warning, MessageBoxButtons.YesNo, MessageBoxDefaultButton.Button2, false))
                        return false;
                }
                else
                {
                    FileSizeComboBox.Focus();
                    return false;
                }
            }

            // Reached when the total fits, when the limit was 0, or after the user confirmed an
            // oversize request.
            return true;
        }

        /// <summary>
        /// EmailTextBox.Tag selects the mode. "SendTo" and "CC" are first corrected against the
        /// support or contact address, and the Tag must not be null.
        /// </summary>
        protected bool CheckEmailAddress()
        {
            // Any other Tag value skips correction but still validates the text.
            switch (EmailTextBox.Tag.ToString())
            {
                case "SendTo":
                    CorrectTextBox(EmailTextBox, Support.SupportMail);
                    break;

                case "CC":
                    CorrectTextBox(EmailTextBox, Support.ContactMail);
                    break;
            }

            // Only CC mode uses the ContactUser error key; SendTo and any other tag use EmailUser.
            string name = EmailTextBox.Tag.ToString() == "CC" ? "Support.SupportRequestContactPage.EmailTextBox.Error.ContactUser"
                                                              : "Support.SupportRequestContactPage.EmailTextBox.Error.EmailUser";
            Support.SenderEMail = Support.ValidateControlInput(EmailTextBox, name);

            // A rejected address leaves SenderEMail null in Support, and LoadInput later shows
            // that as an empty box.
            if (Support.SenderEMail == null)
                return false;

            // In SenderCC mode the sender may not be the support address itself, because the mail
            // would then go to and be copied to the same mailbox.
            if (Support.SmtpConfig.OperationMode == SmtpConfig.OperationModeType.SenderCC &&
                Support.SenderEMail == Support.SupportMail)
            {
                string message = Support.GetInfo("Support.SupportRequestContactPage.EmailTextBox.Error.SendToEqualsCC");
                MessageForm.Show(Editor, message, Application.Name, VRIcons.Warning);
                EmailTextBox.Focus();
                return false;
            }

            return true;
        }

        private void LoadInput()
        {
            // Setting Checked raises CheckedChanged when the value changes, so OnAttachmentChanged
            // may run several times here while the fields are still being filled.
            AddScreenshot.Checked = SupportHandler.AddScreenshot;
            AddProjectCheckBox.Checked = SupportHandler.AddProject;
            AddDeviceFiles.Checked = SupportHandler.AddDeviceFiles;
            AddLogsCheckBox.Checked = SupportHandler.AddLib;
            AddFileCheckBox.Checked = SupportHandler.AddFile;
            // This runs before the block below may load AttachmentsSize, so on the first entry the
            // combo shows the value Support held before that load.
            Support.SetControlValue(FileSizeComboBox, Support.AttachmentsSize.ToString());

            // Null values are shown as empty boxes so the text boxes never receive null.
            NameTextBox.Text = (Support.SenderName == null) ? "" : Support.SenderName;
            StreetTextBox.Text = (Support.Street == null) ? "" : Support.Street;
            CityTextBox.Text = (Support.City == null) ? "" : Support.City;

            // The port is reread on every entry, unlike the host block below. The default of 25
            // applies when no setting is stored.
            int port;
            // The port setting is applied only if it parses as an integer. Otherwise the previous
            // port is kept.
            if (int.TryParse(Setting.GetValue(Core.Setting.Support_Port_PropertyName, "25"), out port))
                Support.SmtpConfig.Port = port;

            // Connection settings and the size limit are loaded only while no host is set, so a
            // host that is already set keeps its values.
            if (Support.Host == null || Support.Host.Length == 0)
            {
                // Defaults are localhost for the host, "0" for the SMTP mode and empty for the
                // login.
                Support.Host = Setting.GetValue(Core.Setting.Support_Host_PropertyName, "localhost");
                Support.SmtpMode = Setting.GetValue(Core.Setting.Support_Smtp_PropertyName, "0");
                Support.Login = Setting.GetValue(Core.Setting.Support_Login_PropertyName, "");
                // The stored password setting is decrypted with the key on SupportRequest before
                // it is kept in Support.
                Support.Password = Crypter.Decrypt(Setting.GetValue(Core.Setting.Support_Password_PropertyName, ""), SupportRequest.PasswordKey);
                
                // The default size limit of 10240 is in KB, which is 10 MB.
                Support.AttachmentsSize = Setting.GetIntValue(Core.Setting.Support_MaxMailSize_PropertyName, 10240);
            }

            // Assigning null to TextBox.Text gives an empty box, so an unset SenderEMail is safe
            // to show.
            EmailTextBox.Text = Support.SenderEMail;
        }

        /// <summary>
        /// Recomputes the size label shown to the user. Unlike ValidateInput, it also counts the
        /// system info file; the project counts once, as ValidateInput counts it.
        /// </summary>
        private void OnAttachmentChanged(object sender, System.EventArgs e)
        {
            // sender and e are not read, so OnAddFileButton_Click can call this directly with a
            // null sender.
            float attachmentsSize = 0;
            // ?? turns a null FileName into an empty string, so the Length check below cannot
            // throw.
            string fileName = Editor.Core.FileName ?? "";
            if (AddProjectCheckBox.Checked)
            {
                if (fileName.Length > 0)
                {
                    foreach (string file in Editor.Core.Projects.GetProjectFiles())
                        attachmentsSize += FileSupport.GetArchiveEntrySize(file) / 1024f;
                }
                else if(Editor.Handler == Application.Handler)
                {
                    attachmentsSize += Editor.Core.ProjectInfo.Size / 1024f;
                }
            }

            if(AddScreenshot.Checked)
                attachmentsSize += Screenshot.ByteSize / 1024f;

            if (AddFileCheckBox.Checked && File.Exists(FilenameLabel.Tag as string))
                attachmentsSize += new FileInfo(FilenameLabel.Tag.ToString()).Length / 1024f;

            if (AddLogsCheckBox.Checked)
            {
                foreach (string logFile in Editor.Helper.LogFiles)
                    attachmentsSize += FileSupport.GetArchiveEntrySize(Editor.Helper.LogFilePath + "/" + logFile) / 1024f;

                attachmentsSize += FileSupport.GetArchiveEntrySize(Application.AppInfoDir + "/" + Application.OtherModuleLogFileName) / 1024f;
            }

            if (AddDeviceFiles.Checked)
            {
                foreach (SupportInfoDevice device in Editor.SupportInfo.Devices)
                {
                    if (device.BaseDirectoryName != null && device.BaseDirectoryFiles != null && device.BaseDirectoryFiles.Count > 0)
                    {
                        int i = 0;
                        foreach (string file in device.BaseDirectoryFiles)
                        {
                            // As in ValidateInput, sizes are read by the same index as the file
                            // list they belong to.
                            attachmentsSize += (device.BaseDirectoryFilesSize[i] / 1024f);
                            i++;
                        }
                    }

                    if (device.TopDirectoryName != null && device.TopDirectoryFiles != null && device.TopDirectoryFiles.Count > 0)
                    {
                        int i = 0;
                        foreach (string file in device.TopDirectoryFiles)
                        {
                            attachmentsSize += (device.TopDirectoryFilesSize[i] / 1024f);
                            i++;
                        }
                    }
                }
            }

            // Adds the size of the support info file named by Editor.FWLinkInfo, in KB like every
            // other term.
            if (AddSysInfo.Checked)
                attachmentsSize += FileHelper.GetFileSize(Editor.FWLinkInfo.SupportInfoFile) / 1024f;

            // The total is shown in KB with one decimal, for example 1536.5 KB.
            TotalSizeText.Text = String.Format("{0:f1} KB", attachmentsSize);
        }

        private void OnAddFileButton_Click(object sender, System.EventArgs e)
        {
            // The current file is passed on so that the selection dialog can start from it. If the
            // dialog is cancelled and no file was chosen before, the attachment option is turned
            // off.
            if (Editor.Core.SelectAttachment(AddFileCheckBox.Checked ? FilenameLabel.Tag as string : null))
            {
                // The chosen path is read from Core.AttachmentFile only after SelectAttachment has
                // returned true.
                string file = Editor.Core.AttachmentFile;
                FilenameLabel.Text = Path.GetFileName(file);
                // The full path goes into Tag for ValidateInput, OnAttachmentChanged and
                // OnNextPage to read.
                FilenameLabel.Tag = file;
                FilenameLabel.Enabled = true;
                AddFileCheckBox.Checked = true;
                // The Checked assignment above may already raise OnAttachmentChanged. This call
                // makes sure the total is refreshed either way.
                OnAttachmentChanged(null, e);
            }
            else if (FilenameLabel.Tag == null || FilenameLabel.Tag.ToString().Length == 0)
            {
                // A cancelled dialog with an earlier file still set leaves the checkbox and label
                // as they were.
                AddFileCheckBox.Checked = false;
                FilenameLabel.Enabled = false;
            }
        }

        private void linkHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel linkHelp = (LinkLabel)sender;
            // LinkVisited is set on the LinkLabel itself, not on e.Link.
            linkHelp.LinkVisited = true;

            string target;
            // paths is shared by all links and cleared after each use, so the results of one link
            // do not carry into the next.
            List<string> paths = new List<string>();
            int pos = 0;

            // FindLink advances pos through the label text. Each "file" link opens the first
            // resolved path, and each "files" link writes a help entry.
            while (pos < linkHelp.Text.Length)
            {
                // A kind other than file or files matches no case and is ignored.
                switch(FileHelper.FindLink(linkHelp.Text, ref pos, out target))
                {
                    case "file":
                        TORBENIX.GuiTools.BasicPage bp = Editor;
                        // StartPath from the editor, viewed as a BasicPage, is passed to
                        // FWLink.GetFilePath along with the target.
                        if (FWLink.GetFilePath(linkHelp.Text, target, bp.StartPath, ref paths))
                        {
                            if (paths.Count > 0)
                                Process.Start(paths[0]);

                            paths.Clear();
                        }
                        break;

                    case "files":
                        bp = Editor;
                        if (FWLink.GetFilePath(linkHelp.Text, target, bp.StartPath, ref paths))
                        {
                            // When WriteHelpEntry fails, a warning is shown and the loop goes on
                            // with the next link instead of stopping.
                            if (!FWLink.WriteHelpEntry(paths))
                            {
                                WarningMessageForm.Show(Editor, Support.GetError("Support.SupportRequestContactPage.linkHelp_LinkClicked.Error.Missing"),
                                    Application.Name, VRIcons.Warning, true);
                                paths.Clear();
                                // continue only rescans from the pos that FindLink has already
                                // advanced, so the loop does not repeat the same link.
                                continue;
                            }

                            paths.Clear();
                        }
                        break;
                }
            }
        }
    }
}
