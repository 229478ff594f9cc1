/*
 * Wizard page that collects the sender's contact data, a subject and a message, then files the
 * generated log and info files beside the support file and sends the request. OnEnterPage copies
 * the stored SupportInfo values into the text boxes. OnNextPage stores subject and message,
 * validates the contact fields through ValidateInput and CheckEmailAddress, writes the contact
 * fields back and calls SendMessage. SendMessage reads everything from SupportInfo rather than
 * from the controls, so those stores must happen before it runs. Field colouring goes through
 * MarkErrorForControl from the base page.
 */
using System;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Wizzard;
using HS.Tools;

namespace TORBENIX.Support.SupportRequest2 {

    public class SupportRequestMsgOnly : SupportRequestPage {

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
        private System.Windows.Forms.GroupBox AddInfoGroupBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip PageToolTip;
        /// <summary>
        /// Message body: it is multiline and anchored on all four sides so it grows with the page,
        /// and CollectInput copies it to SupportInfo.ErrorDescription.
        /// </summary>
        private System.Windows.Forms.TextBox txtMsg;
        private System.Windows.Forms.PictureBox ImageLeft;
        private System.Windows.Forms.TextBox txtSubject;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates both group boxes with their fields, the tool tip and the watermark image. Sizes,
        /// positions and texts come from the class's resource file through ApplyResources, and
        /// layout stays suspended until every child has been added.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestMsgOnly));
            this.PersonalDataGroup = new System.Windows.Forms.GroupBox();
            this.EmailTextBox = new System.Windows.Forms.TextBox();
            this.CityTextBox = new System.Windows.Forms.TextBox();
            this.StreetTextBox = new System.Windows.Forms.TextBox();
            this.NameTextBox = new System.Windows.Forms.TextBox();
            this.EmailLabel = new System.Windows.Forms.Label();
            this.CityLabel = new System.Windows.Forms.Label();
            this.StreetLabel = new System.Windows.Forms.Label();
            this.NameLabel = new System.Windows.Forms.Label();
            this.AddInfoGroupBox = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PageToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ImageLeft = new System.Windows.Forms.PictureBox();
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
            // AddInfoGroupBox
            // 
            this.AddInfoGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AddInfoGroupBox.BackColor = System.Drawing.SystemColors.Window;
            this.AddInfoGroupBox.Controls.Add(this.txtSubject);
            this.AddInfoGroupBox.Controls.Add(this.label2);
            this.AddInfoGroupBox.Controls.Add(this.txtMsg);
            this.AddInfoGroupBox.Controls.Add(this.label1);
            resources.ApplyResources(this.AddInfoGroupBox, "AddInfoGroupBox");
            this.AddInfoGroupBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.AddInfoGroupBox.Name = "AddInfoGroupBox";
            this.AddInfoGroupBox.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.SystemColors.Window;
            this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label3.Name = "label3";
            // 
            // txtSubject
            // 
            this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubject.BackColor = System.Drawing.SystemColors.Window;
            this.txtSubject.ImeMode = System.Windows.Forms.ImeMode.Disable;
            resources.ApplyResources(this.txtSubject, "txtSubject");
            this.txtSubject.Name = "txtSubject";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Window;
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Name = "label2";
            // 
            // txtMsg
            // 
            this.txtMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMsg.BackColor = System.Drawing.SystemColors.Window;
            this.txtMsg.ImeMode = System.Windows.Forms.ImeMode.Disable;
            resources.ApplyResources(this.txtMsg, "txtMsg");
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Window;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Name = "label1";
            // 
            // PageToolTip
            // 
            this.PageToolTip.ToolTipTitle = "Guide";
            // 
            // ImageLeft
            // 
            this.ImageLeft.Image = global::TORBENIX.TORBENIXResources.ImageManager.GetImage("Gui/Dialogs.WizzardWatermark");
            resources.ApplyResources(this.ImageLeft, "ImageLeft");
            this.ImageLeft.Name = "ImageLeft";
            this.ImageLeft.TabStop = false;
            // 
            // SupportRequestMsgOnly
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.AddInfoGroupBox);
            this.Controls.Add(this.PersonalDataGroup);
            resources.ApplyResources(this, "$this");
            this.Name = "SupportRequestMsgOnly";
            this.PersonalDataGroup.ResumeLayout(false);
            this.PersonalDataGroup.PerformLayout();
            this.AddInfoGroupBox.ResumeLayout(false);
            this.AddInfoGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Builds the controls only; the fields are filled from SupportInfo in OnEnterPage, not
        /// here.
        /// </summary>
        public SupportRequestMsgOnly() {
            this.InitializeComponent();
        }


        public override string TitleToken {
            // Returns the looked-up text for the key, not the key itself.
            get { return ApplicationTextManager.GetString("V.Support.Request.Msg.Page.Contact.Title"); }
        }

        public override string InfoToken {
            get { return ApplicationTextManager.GetString("V.Support.Request.Msg.Page.Contact.Info"); }
        }

        public override void OnEnterPage() {
            NameTextBox.Text = base.SupportInfo.CustomerName;
            StreetTextBox.Text = base.SupportInfo.CustomerAddress;
            CityTextBox.Text = base.SupportInfo.CustomerCity;
            EmailTextBox.Text = base.SupportInfo.CustomerEmail;
            txtSubject.Text = SupportInfo.Subject;
            txtMsg.Text = SupportInfo.ErrorDescription;

            ((WizzardForm) ParentForm).CancelButton.Text = "Exit";
            // Colours the e-mail box at once if the stored address fails the check; the result is
            // ignored here.
            CheckEmailAddress();
        }

        public override bool OnNextPage() {
            ((WizzardForm) ParentForm).CancelButton.Text = "Cancel";
            // Subject and message are stored before validation, so they are kept even when the
            // input is rejected.
            this.CollectInput();
            // Sent once the input is complete and stored (the message goes with the contact data).
            if (this.ValidateInput() == false) {
                // Validation stops at the first bad field, so only that field is newly marked when
                // this error appears.
                base.ShowError(ApplicationTextManager.GetString("V.Support.Request.Contact.Error.MissingData.Title", "Fehlende Angaben", HS.Gui.Dialog.Language.Deutsch));
                return false;
            }

            // Contact fields reach SupportInfo only after they pass validation.
            SupportInfo.CustomerName = NameTextBox.Text;
            SupportInfo.CustomerAddress = StreetTextBox.Text;
            SupportInfo.CustomerCity = CityTextBox.Text;
            SupportInfo.CustomerEmail = EmailTextBox.Text;
            // SendMessage has already shown its own dialog when it returns false.
            if (this.SendMessage() == false) {
                return false;
            }
            
            return true;
        }

        public override bool OnCancelPage() {
            string message = ApplicationTextManager.GetString("V.Support.Request.Contact.Exit.Message");
            string title = ApplicationTextManager.GetString("V.Support.Request.Contact.Exit.Title");

            // Returns true only for a Yes answer.
            if (System.Windows.Forms.MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Checks e-mail, name, street and city in that order and returns at the first failure;
        /// fields after it keep whatever marking they had. A field counts as filled when its text
        /// is non-empty, so a value made only of spaces passes.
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

        /// <summary>
        /// Accepts text containing an '@' that is not the last character: 'ab' and 'ab@' fail,
        /// 'ab@cd' passes. Only the first '@' is examined.
        /// </summary>
        protected bool CheckEmailAddress() {
            int index = EmailTextBox.Text.IndexOf('@');
            if ((EmailTextBox.Text.Length == 0) || (index < 0) || (index == (EmailTextBox.Text.Length - 1))) {
                MarkErrorForControl(EmailTextBox, true);
                return false;
            }
            MarkErrorForControl(EmailTextBox, false);
            return true;
        }


        /// <summary>
        /// Copies subject and message into SupportInfo; the contact fields are written separately
        /// in OnNextPage.
        /// </summary>
        private void CollectInput() {
            this.SupportInfo.Subject = txtSubject.Text;
            this.SupportInfo.ErrorDescription = txtMsg.Text;
        }

        /// <summary>
        /// Moves the generated log and info files next to the support file and sends the request
        /// with subject and message taken from SupportInfo. Returns false after a file error or a
        /// failed send, and shows a dialog in either case.
        /// </summary>
        private bool SendMessage() {
            string subj;
            string msg;
            bool IsInLog = false;
            bool IsInInfo = false;

            // Once the log file has been produced, IsEMailLogAdded is true and this block is
            // skipped on later calls, so the files are not regenerated on a retry. Both flags
            // record whether each file exists after this step.
            if (!SupportInfo.IsEMailLogAdded) {
                if (System.IO.File.Exists(SupportHelper.LogTextFile)) {
                    HS.Tools.ApplicationInfo.CreateLogEntry(SupportHelper.LogTextFile, false);
                }
                SupportHelper.CreateInfoTextFile(SupportInfo, SupportHelper.InfoTextFile);
                SupportInfo.IsEMailLogAdded = System.IO.File.Exists(SupportHelper.LogTextFile);
                SupportInfo.IsInfoAdded = System.IO.File.Exists(SupportHelper.InfoTextFile);
            }

            subj = SupportInfo.Subject;
            msg = SupportInfo.ErrorDescription;
            
            if (SupportInfo.IsEMailLogAdded == true) {
                HS.Gui.MessageBoxExtended dlg = new HS.Gui.MessageBoxExtended();
                try {
                    string path;
                    string name = SupportInfo.SupportDirectory + SupportInfo.SupportFile;
                    // The log goes beside the support file under the same name with .txt:
                    // SupportDirectory 'dir\' plus SupportFile 'r.sup' gives 'dir\r.txt'.
                    path = name.Replace(".sup", ".txt");

                    if (System.IO.File.Exists(SupportHelper.LogTextFile)) {
                        if (System.IO.File.Exists(path)) {
                            // File.Move throws when the target exists, so any older copy is
                            // deleted first.
                            System.IO.File.Delete(path);
                        }
                        System.IO.File.Move(SupportHelper.LogTextFile, path);

                        SupportHelper.NewRequestPath = path;
                        // IsInLog is true only when the file was moved in this call. On a retry
                        // after an earlier move, the source is gone and the flag stays false.
                        IsInLog = true;
                    }
                }
                catch (Exception) {
                    // Any exception from building the path, deleting or moving ends the send
                    // before any network call.
                    dlg.dlgStart(Dialog.Language.Deutsch, "eMail Log Message", "Text kann nicht verschoben werden!");
                    return false;
                }
            }

            if (SupportInfo.IsInfoAdded == true) {
                HS.Gui.MessageBoxExtended dlg = new HS.Gui.MessageBoxExtended();
                try {
                    string path;
                    string name = SupportInfo.SupportDirectory + SupportInfo.SupportFile;
                    // Same scheme as the log file, with .info in place of .sup.
                    path = name.Replace(".sup", ".info");

                    if (System.IO.File.Exists(SupportHelper.InfoTextFile)) {
                        if (System.IO.File.Exists(path)) {
                            System.IO.File.Delete(path);
                        }
                        System.IO.File.Move(SupportHelper.InfoTextFile, path);

                        SupportHelper.NewReqInfoPath = path;
                        IsInInfo = true;
                    }
                }
                catch (Exception) {
                    dlg.dlgStart(Dialog.Language.Deutsch, "eMail Log Message", "Text kann nicht verschoben werden!");
                    return false;
                }
            }

            WWW_Connector.WWW_Services service = new WWW_Connector.WWW_Services();            
            // The two flags passed here report whether each file was moved in this call; the new
            // paths are left in SupportHelper.NewRequestPath and NewReqInfoPath.
            bool b = service.RequestWithAnswer(SupportInfo, msg, subj,80, IsInLog, IsInInfo);
            if (!b)
                base.ShowError(ApplicationTextManager.GetString("V.Support.Request.Transfer.Error.NotSent"));
            return b;
        }
    }
}
