/*
 * Runs the last step of a support request as a wizard page, with Next and Previous hidden. If
 * Editor.Core.PropertyInfo has no "MessageForm" entry, UploadRequest runs inside a
 * WorkerProcessForm and either mails or uploads, depending on "BeginRequest". If the entry exists,
 * SendMessage mails the request and shows the outcome. These steps share state through
 * string-keyed PropertyInfo entries: "Progress_Event" keeps the progress handler from being
 * attached twice, "BeginRequest" and "Packages_Count" drive the bar, and "MessageForm" is removed
 * once the editor is closed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using TORBENIX.Core;
using TORBENIX.Core.Projects;
using TORBENIX.Core.Support;
using TORBENIX.GuiTools;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>
    /// Summary description for SupportRequestTransferPage.
    /// </summary>
    public class SupportRequestTransferPage : SupportRequestPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar UploadProgressBar;
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.PictureBox ImageLeft;
        
        public SupportRequestTransferPage()
        {
            InitializeComponent();
        }

        public override string TitleToken
        {
            get
            {
                return "Support.SupportRequestTransferPage.TitleToken";
            }
        }

        public override string InfoToken
        {
            get
            {
                return "Support.SupportRequestTransferPage.InfoToken";
            }
        }

        public override void OnEnterPage()
        {
            // ImageLeft is hidden by UploadRequest while the bar shows and is not made visible
            // again anywhere in this class.
            ImageLeft.Image = VRImages.GetImage("SupportRequest5");
            Editor.NextVisible = false;
            Editor.PreviousVisible = false;
            Editor.CancelVisible = true;
            Editor.CancelEnabled = true;
            base.OnEnterPage();
            // Set after base.OnEnterPage and cleared only in UploadRequest, after a task that
            // produced a result that was not canceled; every other path through this class leaves
            // it set.
            Editor._suppressFormClosing = true;

            // A null PropertyInfo also takes this branch, and UploadRequest then returns false at
            // once without touching the controls.
            if(Editor.Core.PropertyInfo == null || Editor.Core.PropertyInfo["MessageForm"] == null)
                WorkerProcessForm.Show(Editor, VRIcons.Info, Support, Application.GetInfo("Support.SupportRequestTransferPage.OnEnterPage"),
                            new WorkerProcessDoWorkHandler(() => UploadRequest()));

            // This is a fresh check made after the worker form returns, not an else branch, so its
            // outcome can depend on what the upload step did to PropertyInfo.
            if (Editor.Core.PropertyInfo != null && Editor.Core.PropertyInfo["MessageForm"] != null)
            {
                SendMessage();

                if (Editor.Core.PropertyInfo["MessageForm"] != null)
                {
                    // Runs only if SendMessage left the "MessageForm" entry in place; the editor
                    // is closed first, then made visible again and reconfigured below.
                    Editor.Close();
                    Editor.Core.PropertyInfo.Remove("MessageForm");
                }

                Editor.Visible = true;
                Editor.PreviousEnabled = false;
                Editor.NextEnabled = false;
                Editor.CancelEnabled = false;
                Editor.SendMail = true;
                Editor.ApplySettings();
            }
        }

        public override bool OnCancelPage()
        {
            return false; // we certainly cannot cancel it - it's we who close the form
        }

        /// <summary>
        /// Runs as the worker form's job. It returns SupportInfo.IsSendingInfo after a completed
        /// task, and false when PropertyInfo is null, when TaskResult is null or canceled, or when
        /// any exception occurs, which goes to OnError.
        /// </summary>
        private bool UploadRequest()
        {
            try
            {
                if (Editor.Core.PropertyInfo == null)
                    return false;

                UploadProgressBar.Visible = true;
                ImageLeft.Visible = false;
                Editor.Cursor = Cursors.WaitCursor;

                // The marker lives in the shared PropertyInfo, so re-entering the page does not
                // attach the handler again; it is never detached here.
                if (Editor.Core.PropertyInfo["Progress_Event"] == null)
                {
                    Support.OnProgress += new SupportHandler.OnProgressEventHandler(this.OnSupportHelper_Progress);
                    Editor.Core.PropertyInfo["Progress_Event"] = "1";
                }
                

                // When "BeginRequest" equals "1", SendMail's result becomes IsSendingInfo; any
                // other value, null included, runs Support.UploadRequest and leaves IsSendingInfo
                // unchanged.
                if (Editor.Core.PropertyInfo["BeginRequest"] == "1")
                    SupportInfo.IsSendingInfo = Support.SendMail();
                else 
                    Support.UploadRequest();

                if (Editor.Core.PropertyInfo["MessageForm"] != null)
                {
                    Editor.Close();
                    Editor.Core.PropertyInfo.Remove("MessageForm");
                }

                Editor.Visible = true;
                UploadProgressBar.Visible = false;
                Editor.Cursor = Cursors.Default;
                Editor.PreviousEnabled = false;
                Editor.NextEnabled = false;
                Editor.CancelEnabled = true;

                // Returning here leaves _suppressFormClosing set, with Cancel enabled and Next and
                // Previous disabled.
                if (Support.TaskResult == null || Support.TaskResult == Support.TaskCanceled)
                    return false;

                Editor._suppressFormClosing = false;

                Editor.IsActive = true;
                // The wizard moves on only when sending succeeded; otherwise the page stays where
                // it is.
                if(SupportInfo.IsSendingInfo)
                    Editor.NextPage();

                return SupportInfo.IsSendingInfo;
            }
            catch (Exception exp)
            {
                OnError(exp);
                return false;
            }
        }

        /// <summary>
        /// Maps one package's 0 to 100 progress onto the whole bar. "BeginRequest" holds a
        /// one-based package number, so j is zero-based, and when the entry is missing or j is
        /// below 0 the bar is left alone.
        /// </summary>
        private void OnSupportHelper_Progress(object sender, int progress)
        {
            try
            {
                int progressValue = 0;
                if (Editor.Core.PropertyInfo["BeginRequest"] == null)
                    return;

                int j = Convert.ToInt32(Editor.Core.PropertyInfo["BeginRequest"]) - 1;
                if (j >= 0)
                {
                    // Without "Packages_Count", progressValue stays 0, so the bar is reset to 0 on
                    // each event.
                    if (Editor.Core.PropertyInfo["Packages_Count"] != null)
                    {
                        int Packages_Count = Convert.ToInt32(Editor.Core.PropertyInfo["Packages_Count"]);
                        // Convert.ToInt32 turns a missing entry into 0, and this value only
                        // records the current package without affecting the bar value.
                        int last_j = Convert.ToInt32(Editor.Core.PropertyInfo["Last_Package"]);

                        if (last_j != j)
                            Editor.Core.PropertyInfo["Last_Package"] = j;

                        // Each package gets an equal share of the 100 percent. For example, with 4
                        // packages, progress 50 in package j=2 gives (50 + 100*2)/4 = 62, and the
                        // last package's 100 gives 100. Packages_Count must not be 0.
                        progressValue = (progress + 100 * j) / Packages_Count;
                    }

                    // The value must lie between the bar's Minimum and Maximum, which are 0 and
                    // 100 unless changed, or the setter throws into OnError. At 100,
                    // "BeginRequest" is cleared, so later events return early.
                    UploadProgressBar.Value = progressValue;
                    if (UploadProgressBar.Value == 100)
                        Editor.Core.PropertyInfo["BeginRequest"] = null;
                }
            }
            catch (Exception exp)
            {
                OnError(exp);
            }
        }

        /// <summary>
        /// Builds the device text if needed and mails it, records sender and error details per
        /// client, and shows the result. It then sends attachments only when IsSendingInfo is set
        /// and Support.ErrorMessage is empty.
        /// </summary>
        private void SendMessage()
        {
            // Only an exactly empty DeviceInfo is filled, not a null one. With a project loaded it
            // reads "[OS]=…;[Version]=…;[Project]=…;[Format]=…;[Files]=…", and without one only
            // the OS and version parts.
            if (SupportInfo.DeviceInfo == "")
            {
                ProjectInfo projectInfo = Editor.Core.ProjectInfo;
                if (projectInfo != null)
                {
                    SupportInfo.DeviceInfo = "[OS]=" + Environment.OSVersion.VersionString +
                                            ";[Version]=" + Application.ProductVersion +
                                            ";[Project]=" + projectInfo.Name +
                                            ";[Format]=" + projectInfo.Version +
                                            ";[Files]=" + projectInfo.Files;
                }
                else SupportInfo.DeviceInfo = "[OS]=" + Environment.OSVersion.VersionString +
                                             ";[Version]=" + Application.ProductVersion;
            }

            Support.DialogCaption = "Support.SupportRequestTransferPage.Capt";
            // In SenderCC mode the mail body is just the device text; otherwise it is the full
            // property text built from the detached support properties.
            if (Support.SmtpConfig.OperationMode == SmtpConfig.OperationModeType.SenderCC)
                Support.MailText = SupportInfo.DeviceInfo;
            else Support.MailText = SupportRequestPage.GetCompleteStringProperties(DetachSupportProperties);

            string errorMessage, attrib;
            string message = Support.GetMessage("Support.SupportRequestTransferPage.PreSendMessage");
            // message keeps the pre-send text unless MailSender fails, and properties are saved
            // only when sending succeeds.
            if (!Support.MailSender(Editor, SupportInfo.DeviceInfo, out attrib, out errorMessage))
            {
                message = Support.GetError("Support.SupportRequestTransferPage.Error.SentFailure",
                    new string[] { Application.Name, Editor.CaptionSupport.ToLower(), Support.SupportMail },
                    "Your Mail to {2} could not be sent.\n" +
                    "Sorry for any inconvenience.");
            }
            else Support.SaveProperties();

            Support.SelectData();
            // Null or empty values get placeholders, and the error text is then prefixed with
            // sender, support address and client name, separated by Lib.AlternatChar.
            attrib = (attrib == null || attrib.Length == 0) ? "N/A" : attrib;
            errorMessage = (errorMessage == null || errorMessage.Length == 0) ? "No errors" : errorMessage;
            errorMessage = "Mail: " + Support.SenderEMail + Lib.AlternatChar +
                           "SupportMail: " + Support.SupportMail + Lib.AlternatChar +
                           "Client: " + Editor.ClientName + Lib.AlternatChar +
                           "\n\n" + errorMessage;

            // Both entries are keyed by Editor.ClientName, and the using block disposes the
            // attributes object once Save has run.
            using (SupportAttributes Attributes = new SupportAttributes(Support.ConfigPath))
            {
                Attributes.SaveCommonProperty(Editor.ClientName + "_Attributes", Support.SenderEMail + ";file=" + Support.DataPath);
                Attributes.SaveCommonProperty(Editor.ClientName + "_Error", errorMessage);
                Attributes.Save();
            }

            MessageIcon icon = VRIcons.Warning;
            if (Support.ErrorMessage == null || Support.ErrorMessage.Length == 0)
                icon = VRIcons.Info;

            // A post event is chosen only in SenderCC mode, the No handler when
            // Support.ErrorMessage has text and the Ok handler otherwise; in other modes it stays
            // null.
            PostEventHandler postEvent = null;
            if (Support.SmtpConfig.OperationMode == SmtpConfig.OperationModeType.SenderCC)
            {
                postEvent = DialogResult_Ok_PostEvent;
                if (Support.ErrorMessage != null && Support.ErrorMessage.Length > 0)
                    postEvent = DialogResult_No_PostEvent;
            }

            MessageForm.Show(Editor, message, Application.Name, icon, postEvent);

            // The attachments follow only a message that went (errorMessage is never empty here).
            if (SupportInfo.IsSendingInfo && string.IsNullOrEmpty(Support.ErrorMessage))
                SendAttachments();
        }

        #region ' Designer code '
        /// <summary>
        /// Disposes the designer container only on explicit disposal, not from a finalizer, and
        /// then lets the base class release the rest.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Places the picture at the left with the description and the progress bar beside it; the
        /// bar starts hidden and is shown only while UploadRequest runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestTransferPage));
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.UploadProgressBar = new System.Windows.Forms.ProgressBar();
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            this.ImageLeft.SetBounds(8, 8, 90, 90);
            this.DescriptionLabel.SetBounds(106, 8, 340, 48);
            this.DescriptionLabel.Text = HS.Services.Language.GetString("Support.SupportRequestTransferPage.OnEnterPage");
            this.UploadProgressBar.SetBounds(106, 64, 340, 20);
            this.UploadProgressBar.Name = "UploadProgressBar";
            this.UploadProgressBar.Visible = false;
            // 
            // SupportRequestTransferPage
            // 
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.DescriptionLabel);
            this.Controls.Add(this.UploadProgressBar);
            this.Name = "SupportRequestTransferPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
}
