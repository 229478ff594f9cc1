/*
 * Collects the support data when the wizard page is entered. OnEnterPage disables Next and Cancel
 * and hands WorkerProcessForm.Show a fixed chain of loading steps. The chain ends with
 * CollectAttachments. Once Show returns, the page sets Collected, enables the buttons again and
 * changes from its busy look to its finished look. CollectAttachments reports a SysInfo error if
 * there is one, creates a screenshot handler and adds a clone of the current system info to
 * Support.SysInfoFile.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TORBENIX.GuiTools;
using TORBENIX.Core;
using TORBENIX.Core.Projects;
using TORBENIX.Core.Support;
using TORBENIX.Core.Services;
using TORBENIX.Conversion;
using System.Threading;
using TORBENIX.GuiTools.Dialog;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>
    /// Summary description for SupportRequestCollectPage.
    /// </summary>
    public class SupportRequestCollectPage : SupportRequestPage
    {
        /// <summary>
        /// Owns the tool tip created in InitializeComponent, so Dispose releases it together with
        /// this container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label IntroLabel;
        private System.Windows.Forms.ToolTip FormToolTip;
        private System.Windows.Forms.PictureBox ImageLeft;
        private System.Windows.Forms.PictureBox ProgressPicture;
        private System.Windows.Forms.Label FinishLabel;
        /// <summary>
        /// Backing field of Collected; starts false and is set true only at the end of OnEnterPage.
        /// </summary>
        private bool _collected;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestCollectPage));
            this.IntroLabel = new System.Windows.Forms.Label();
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.ProgressPicture = new System.Windows.Forms.PictureBox();
            this.FinishLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // IntroLabel
            // 
            resources.ApplyResources(this.IntroLabel, "IntroLabel");
            this.IntroLabel.ForeColor = System.Drawing.Color.Navy;
            this.IntroLabel.Name = "IntroLabel";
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
            // ProgressPicture
            // 
            this.ProgressPicture.AccessibleRole = System.Windows.Forms.AccessibleRole.ProgressBar;
            this.ProgressPicture.BackColor = System.Drawing.SystemColors.Control;
            this.ProgressPicture.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.ProgressPicture.Image = ((System.Drawing.Image)(resources.GetObject("ProgressPicture.Image")));
            resources.ApplyResources(this.ProgressPicture, "ProgressPicture");
            this.ProgressPicture.Name = "ProgressPicture";
            this.ProgressPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ProgressPicture.TabStop = false;
            // 
            // FinishLabel
            // 
            this.FinishLabel.AccessibleDescription = resources.GetString("FinishLabel.AccessibleDescription");
            this.FinishLabel.AccessibleName = resources.GetString("FinishLabel.AccessibleName");
            resources.ApplyResources(this.FinishLabel, "FinishLabel");
            this.FinishLabel.Font = ((System.Drawing.Font)(resources.GetObject("FinishLabel.Font")));
            this.FinishLabel.ForeColor = System.Drawing.Color.Navy;
            this.FinishLabel.Name = "FinishLabel";
            // 
            // SupportRequestCollectPage
            // 
            this.Controls.Add(this.IntroLabel);
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.ProgressPicture);
            this.Controls.Add(this.FinishLabel);
            this.Name = "SupportRequestCollectPage";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Collect page of this wizard variant. Cancel is also disabled while collection runs.
        /// </summary>
        public SupportRequestCollectPage()
        {
            InitializeComponent();
        }

        public override string TitleToken
        {
            get
            {
                return "Support.SupportRequestCollectPage.TitleToken";
            }
        }

        public override string InfoToken
        {
            get
            {
                return "Support.SupportRequestCollectPage.InfoToken";
            }
        }

        /// <summary>
        /// Runs the whole collection each time the page is entered. Next and Cancel stay disabled
        /// until the step chain given to WorkerProcessForm.Show has returned, so the user cannot
        /// leave the page while collection runs.
        /// </summary>
        public override void OnEnterPage()
        {
            ImageLeft.Image = VRImages.GetImage("SupportRequest2");
            Editor.NextEnabled = false;
            Editor.Cancel.Enabled = false;
            base.OnEnterPage();

            // Blocks the calling thread for a fixed 1000 ms before the steps are started.
            Thread.Sleep(1000);
            // The order matters: Support.OnSysInfo has to run before CollectAttachments, which
            // reads SysInfoHandler.Info.
            WorkerProcessForm.Show(Editor, VRIcons.Info, Support, Application.GetInfo("Support.SupportRequestCollectPage.OnEnterPage"),
                        new WorkerProcessDoWorkHandler(Editor.Core.LoadUpdateInfo),
                        new WorkerProcessDoWorkHandler(Editor.Core.LoadCommonSupportInfoFile),
                        new WorkerProcessDoWorkHandler(Editor.Core.UpdateCheck.GetFreeDownloadID),
                        new WorkerProcessDoWorkHandler(LoadSupportInfo),
                        new WorkerProcessDoWorkHandler(Support.OnSysInfo),
                        new WorkerProcessDoWorkHandler(Editor.Core.Support.LoadQuestions),
                        new WorkerProcessDoWorkHandler(Editor.Core.Support.ExportCustomizedQuestions),
                        new WorkerProcessDoWorkHandler(CollectAttachments)
                        );

            // These lines run only after Show has returned. They swap the progress picture and the
            // SupportRequest2 image for the finish label and the SupportRequest3 image.
            Collected = true;
            Editor.NextEnabled = true;
            Editor.Cancel.Enabled = true;
            FinishLabel.Visible = true;
            ProgressPicture.Visible = false;
            ImageLeft.Image = VRImages.GetImage("SupportRequest3");
            // The Next button is found by its control name in the editor. If no control has that
            // name, the lookup gives null and Focus throws.
            Editor.Controls["NextButton"].Focus();
        }

        /// <summary>
        /// Final step of the chain, so every earlier step, including Support.OnSysInfo, has already
        /// run when it starts.
        /// </summary>
        private void CollectAttachments()
        {
            // A SysInfo error is reported through OnError, but collection still continues.
            if (SysInfo.HasError)
            {
                // DumpException may return null; in that case no error is raised at all.
                Signal excep = Application.DumpException("Support Error: SysInfo has Errors");
                if (excep != null) OnError(excep);
            }

            ScreenshotHandler screenshot = new ScreenshotHandler();
            // The screenshot handler is given the editor's assembly and an icon resource path.
            screenshot.Create(Editor.GetType().Assembly, "Resources/Images/VRICON.ico");

            // The file's path is pointed at the directory of the current system info before the
            // clone is added.
            Support.SysInfoFile.Path = Editor.Core.Support.SysInfoHandler.Info.Directory.FullName;
            // SysInfoFile is made writable only for the Add call and then locked again.
            Support.SysInfoFile.ReadOnly = false;
            Support.SysInfoFile.Add(Editor.Core.Support.SysInfoHandler.Info.Clone());
            Support.SysInfoFile.ReadOnly = true;
        }

        /// <summary>
        /// Public flag other wizard code can read to learn whether a collection pass has finished.
        /// </summary>
        public bool Collected
        {
            get
            {
                return _collected;
            }
            set
            {
                _collected = value;
            }
        }
    }
}
