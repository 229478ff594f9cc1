/*
 * Runs a fixed sequence of gathering handlers behind a worker dialog when the page is entered, and
 * then lets the wizard move on. OnEnterPage turns Next off and hides the editor's control box. It
 * then passes eight handlers to WorkerProcessForm.Show. Once that call returns, it restores the
 * control box, marks the page Collected, swaps the progress picture for the finish label and
 * focuses the editor's NextButton. CollectAttachments, the last handler, takes a screenshot and,
 * if system info reported no error, points SysInfoFile at the system info directory.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using TORBENIX.GuiTools;
using TORBENIX.Core;
using TORBENIX.Core.Projects;
using TORBENIX.Core.Support;
using TORBENIX.Core.Services;
using TORBENIX.Conversion;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>
    /// Summary description for SupportRequestCollectPage.
    /// </summary>
    public class SupportRequestCollectPage : SupportRequestPage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label IntroLabel;
        private System.Windows.Forms.ToolTip FormToolTip;
        private System.Windows.Forms.PictureBox ProgressPicture;
        private System.Windows.Forms.Label FinishLabel;
        private System.Windows.Forms.PictureBox ImageLeft;
        /// <summary>
        /// Backing field for Collected. In this class it is only written through Collected, by
        /// OnEnterPage after the worker dialog returns.
        /// </summary>
        private bool _collected;

		/// <summary>
		/// components is the container the tooltip is created with in InitializeComponent, so
		/// disposing it also releases that tooltip.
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
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.IntroLabel);
            this.Controls.Add(this.ProgressPicture);
            this.Controls.Add(this.FinishLabel);
            this.Name = "SupportRequestCollectPage";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Collect page: it runs the gathering steps in sequence behind a worker dialog, then
        /// allows Next.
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

        public override void OnEnterPage()
        {
            // This image marks the collecting state and is replaced by the SupportRequest3 image
            // once collection is done.
            ImageLeft.Image = VRImages.GetImage("SupportRequest2");
            // Next is turned off before the base call, and turned on again only after
            // WorkerProcessForm.Show has returned.
            NextEnabled = false;
            base.OnEnterPage();
            // The control box is hidden while collection runs so the wizard cannot be closed
            // partway through.
            Editor.ControlBox = false;

            // Blocks the calling thread for one second before the worker dialog opens.
            Thread.Sleep(1000);
            // The handlers run in the order listed. CollectAttachments comes last because it reads
            // the SysInfo result produced by Support.OnSysInfo.
            WorkerProcessForm.Show(Editor, VRIcons.Info, Support, "Collecting needed files and information...",
                                   new WorkerProcessDoWorkHandler(Editor.Core.UpdateCheck.StartFreeUpdateSearchAsync),
                                   new WorkerProcessDoWorkHandler(Editor.Core.LoadCommonSupportInfoFile),
                                   new WorkerProcessDoWorkHandler(Editor.Core.UpdateCheck.GetFreeDownloadID),
                                   new WorkerProcessDoWorkHandler(LoadSupportInfo),
                                   new WorkerProcessDoWorkHandler(Support.OnSysInfo),
                                   new WorkerProcessDoWorkHandler(Editor.Core.Support.LoadQuestions),
                                   new WorkerProcessDoWorkHandler(Editor.Core.Support.ExportCustomizedQuestions),
                                   new WorkerProcessDoWorkHandler(CollectAttachments)
                                   );

            // Nothing here inspects a result from Show, so the control box comes back whatever the
            // handlers did, as long as Show returns normally.
            Editor.ControlBox = true;

            // Collected and NextEnabled are set only after WorkerProcessForm.Show returns.
            Collected = true;
            NextEnabled = true;
            FinishLabel.Visible = true;
            // ProgressPicture carries the wait cursor and the progress-bar accessible role. Hiding
            // it leaves FinishLabel as the only status shown.
            ProgressPicture.Visible = false;
            ImageLeft.Image = VRImages.GetImage("SupportRequest3");

            Editor.Style = FormBorderStyle.FixedSingle;
            // The button is looked up by name. If the editor has no control named NextButton, the
            // indexer returns null and Focus throws.
            Editor.Controls["NextButton"].Focus();
        }

        private void CollectAttachments()
        {
            Editor.Core.Support.CreateScreenshot();

            // The system info path is taken only when SysInfo reported no error. Otherwise
            // SysInfoFile is left as it was.
            if (!SysInfo.HasError)
            {
                // The path stored is the full name of the info directory, not of a file inside it.
                Support.SysInfoFile.Path = Editor.Core.Support.SysInfoHandler.Info.Directory.FullName;
                Support.SysInfoFile.ReadOnly = true;
            }
        }

        /// <summary>
        /// Plain get/set over _collected with no checks.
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
