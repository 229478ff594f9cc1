/*
 * Shows the last step of a support request, where the user confirms sending the collected data or
 * cancels. Entering the page may resend a mail at once when an earlier error is stored for the
 * client. The result of that send decides whether the page waits for input or goes on by itself,
 * sending or exiting. Upload_Click adds login, contact, error and update details to
 * Support.SessionData, marks the request as verified, sends the mail if it has not gone yet and
 * moves the editor on. SupportInfo.IsSendingInfo links both paths, and Upload_Click sends only
 * while that flag is still false.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using TORBENIX.GuiTools;
using TORBENIX.Conversion;
using TORBENIX.Core;
using TORBENIX.Core.Projects;
using TORBENIX.Core.Support;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>
    /// Summary description for SupportRequestConfirmUploadPage.
    /// </summary>
    public class SupportRequestConfirmUploadPage : SupportRequestPage
    {
        /// <summary>
        /// Owns the tool tip, so Dispose releases it together with the page.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip FormToolTip;
        private System.Windows.Forms.PictureBox ImageLeft;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button Upload;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel linkZip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Disposes the designer container only when disposing is true, then hands over to the base
        /// page.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestConfirmUploadPage));
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.Upload = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.linkZip = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // FormToolTip
            // 
            this.FormToolTip.AutoPopDelay = 7500;
            this.FormToolTip.InitialDelay = 500;
            this.FormToolTip.ReshowDelay = 500;
            this.FormToolTip.ShowAlways = true;
            // 
            // ImageLeft
            // 
            resources.ApplyResources(this.ImageLeft, "ImageLeft");
            this.ImageLeft.BackColor = System.Drawing.SystemColors.Control;
            this.ImageLeft.Name = "ImageLeft";
            this.ImageLeft.TabStop = false;
            // 
            // Cancel
            // 
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.Name = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // Upload
            // 
            resources.ApplyResources(this.Upload, "Upload");
            this.Upload.Name = "Upload";
            this.Upload.Click += new System.EventHandler(this.Upload_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // linkZip
            // 
            resources.ApplyResources(this.linkZip, "linkZip");
            this.linkZip.Name = "linkZip";
            this.linkZip.TabStop = true;
            this.linkZip.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkZip_LinkClicked);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // SupportRequestConfirmUploadPage
            // 
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Upload);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.linkZip);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "SupportRequestConfirmUploadPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Every control and event handler is wired by InitializeComponent, so the page works only
        /// after it has run.
        /// </summary>
        public SupportRequestConfirmUploadPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns a fixed lookup token for the page title rather than the text itself; InfoToken
        /// below does the same for the info text.
        /// </summary>
        public override string TitleToken
        {
            get
            {
                return "Support.SupportRequestConfirmUploadPage.TitleToken";
            }
        }

        public override string InfoToken
        {
            get
            {
                return "Support.SupportRequestConfirmUploadPage.InfoToken";
            }
        }

        /// <summary>
        /// When resending is allowed and an earlier error is stored for this client, the mail is
        /// resent immediately.
        /// </summary>
        public override void OnEnterPage()
        {
            // The side image is set on every entry, before any sending decision is made.
            ImageLeft.Image = VRImages.GetImage("SupportRequest4");
            SupportAttributes Attributes = Support.Attributes;
            // Reset so the flag reflects only sends made during this entry; a skipped or failed
            // send leaves it false.
            SupportInfo.IsSendingInfo = false;

            // The error key is built from the client name, so a client named Demo is checked under
            // "#Support-Demo_Error".
            if (Support.AllowResending && Attributes["#Support-" + Editor.ClientName + "_Error"] != null)
            {
                SupportInfo.IsSendingInfo = Support.SendMail();
            }

            // Reached when no resend was tried or SendMail returned false, so the page stays open
            // and waits for Upload or Cancel.
            if (!SupportInfo.IsSendingInfo)
            {
                Upload.Focus();
                base.OnEnterPage();
            }
            else 
            {
                // Data is selected again only when DataMail exists and is empty. A null DataMail
                // fails in the try block below.
                if (Support.DataMail != null && Support.DataMail.Length == 0)
                    Support.SelectData();

                // Starts true, so any exception caught below, such as one from a null DataMail,
                // still leads to a send after the error is shown.
                bool sendMail = true;
                try
                {
                    AttachmentCollection attachments = Support.DataMail.Attachments;
                    // With no attachments the user is told and the mail is sent anyway. With
                    // attachments the application exits.
                    if (attachments.Count == 0)
                        FormMessage(Support.GetInfo("Support.SupportRequestConfirmUploadPage.Msg.Attachments0"));
                    else sendMail = false;
                }
                catch (Exception exp)
                {
                    FormMessage(Support.ErrorToString(exp));
                }

                if (sendMail)
                {
                    SupportInfo.IsSendingInfo = Support.SendMail();
                }
                else Editor.ExitApplication();
            }
        }

        /// <summary>
        /// Leaving closes the editor and allows the move by returning true in every case.
        /// </summary>
        public override bool OnLeavePage()
        {
            Editor.Close();
            return true;
        }

        /// <summary>
        /// Cancel ends the whole application instead of stepping back in the wizard.
        /// </summary>
        private void Cancel_Click(object sender, System.EventArgs e)
        {
            Editor.ExitApplication();
        }

        private void Upload_Click(object sender, System.EventArgs e)
        {
            // Login, contact and error info are inserted after the first "[Info]   " marker of the
            // session data.
            if (Editor.Core.AddErrorMessage && Support.SessionData != null)
            {
                // Pads the bracketed name to seven characters: name OS gives "    [OS]    value",
                // while longer names such as [Version] are not cut and get a single space.
                string format = "    {0,-7} {1}\n";
                string content = "    [Login]   " + Support.Login + Lib.AlternatChar + "\n" +
                                 "    [Contact] " + Editor.ContactPerson + Lib.AlternatChar + "\n";

                // Appends one line per sub key of the error info, in the order SubKeys yields
                // them.
                foreach (string name in Editor.ErrorInfo.SubKeys)
                    content += String.Format(format, "[" + name + "]", Editor.ErrorInfo[name]);

                Support.SessionData = Support.SessionData.ToString().Replace("[Info]   ", "[Info]   " + content);
            }

            // A null result or an empty table skips the update block, and only the first row is
            // ever used.
            DataTable updateInfos = (DataTable)Support.GetXmlData("UpdateInfo");
            if (updateInfos != null && updateInfos.Rows.Count > 0)
            {
                DataRow row = updateInfos.Rows[0];
                // The update name and link are inserted before "[Info]". This Replace affects
                // every occurrence.
                if (Support.SessionData != null && !(row["Filename"] is DBNull) && !(row["DownloadLink"] is DBNull))
                {
                    Support.SessionData = Support.SessionData.ToString().
                                Replace("[Info]", "[Update]    " + row["Filename"] + Lib.AlternatChar + "\n" +
                                                  "    [Link]      " + row["DownloadLink"] + Lib.AlternatChar + "\n" +
                                        "    [Info]");
                }
            }

            // The user has seen what goes and confirmed it.
            SupportInfo.VerifiedByCustomer = true;
            // The editor is hidden only while the send runs and is shown again whatever SendMail
            // returns.
            Editor.Visible = false;
            // If nothing has been sent yet, the mail is sent while the editor is hidden; then it
            // moves on to the transfer.
            if (!SupportInfo.IsSendingInfo)
            {
                SupportInfo.IsSendingInfo = Support.SendMail();
            }

            Editor.Visible = true;
            // The editor moves to the next page even when SendMail returned false.
            Editor.NextPage();
        }

        private void linkZip_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The help topic id is taken from the link's Tag, not from its text.
            Editor.ApplicationHelp.ShowHelpTopic((string)linkZip.Tag);
        }
    }
}
