/*
 * Wizard form for a support request, built on one SupportInfo and one SupportHelper that a static
 * constructor creates once and every instance shares. SetupPages chooses the pages by whether that
 * request's package already exists on disk. If it does, only the ready and transfer pages are
 * shown so the collected request can be sent. Otherwise the start, user and device pages collect a
 * new one. Asking for help opens the local info page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using OBTARIX.Gui;
using OBTARIX.Gui.Wizzard;
using HS.Gui.Wizzard;
using DVR.Classes;
using VxAPI;
using TORBENIX.Projects;
using TORBENIX.Support.SupportRequest;
using System.Diagnostics;
using DVR.Lizenz;



namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>
    /// This is the support wizzard form.
    /// </summary>
    /// <seealso cref="OBTARIX.Gui.Wizzard.WizzardBaseForm2" />
    public class SupportForm : WizzardBaseForm2
    {

        #region Default constructor
        /// <summary>
        /// Runs once per process, so every SupportForm shares this request's timestamp and IDs
        /// until a caller replaces SupportInfo.
        /// </summary>
        static SupportForm()
        {
            // RequestId is the hash of the current time, and TimeStamp is that time as text with a
            // two-digit year and a literal T before the time. Address, city and email start as
            // "unknown".
            SupportInfo = new SupportInfo
                          {
                              CustomerNumber = new GlobalLizenzMgm().ReadUserID().GetHashCode(),
                              CustomerName = new GlobalLizenzMgm().ReadUserName(),
                              CustomerAddress = "unknown",
                              CustomerCity = "unknown",
                              CustomerEmail = "unknown",
                              RequestId = DateTime.Now.GetHashCode(),
                              TimeStamp = DateTime.Now.ToString("yyMMdd_THHmmss"),
                              InfoDevice = new SupportInfoDevice()
                          };

            SupportHelper = new SupportHelper();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SupportForm"/> class.
        /// </summary>
        public SupportForm()
        {
            InitializeComponent();
        }
        #endregion Default constructor

        #region SetWizzardPages
        public override void SetupPages()
        {

            this.BringToFront();

            // The request collected and not sent yet (see SupportRequestsForm): agree, then send it.
            if (SupportHelper.HasPendingRequest)
            {
                // HasPendingRequest looks for the package file named from SupportInfo, so a saved
                // request must be made current first, for example with SupportHelper.Resume.
                Handler(new SupportRequestReadyPage());
                Handler(new SupportRequestTransferPage());
                // Returning here leaves out the start, user and device pages, so the request is
                // not collected again.
                return;
            }

            Handler(new SupportRequestStartPage());
            Handler(new SupportRequestUserInfoPage());
	        Handler(new global::TORBENIX.Support.SupportRequest.SupportRequestDeviceInfoPage());

        }
        #endregion

        #region Public Properties
        public static SupportInfo SupportInfo {
            get;
            set;
        }

        internal static SupportHelper SupportHelper {
            get;
            set;
        }

        internal static void ShowWarningMsgBox(string text)
        {
            MessageBox.Show(text, HS.Services.Language.GetString("SupportRequest"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region OnSelectedPageChange
        public override void OnSelectedPageChangeing(WizzardBasePage lastPage, WizzardBasePage newPage)
        {
            base.OnSelectedPageChangeing(lastPage, newPage);
            
        }

        public override void OnSelectedPageChanged(WizzardBasePage lastPage, WizzardBasePage newPage)
        {
            base.OnSelectedPageChanged(lastPage, newPage);
        }
        #endregion
        
        #region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();

            this.StartPosition = FormStartPosition.CenterScreen;
            this.Size = new System.Drawing.Size(500, 470);


            //
            // SupportForm
            // 

            this.ClientSize = new System.Drawing.Size(500, 480);
            
            this.Name = "SupportForm";

           this.ResumeLayout(false);
		}
        
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
	        // The base handler is not called, so asking for help only opens the local info page.
	        System.Diagnostics.Process.Start(Base.Config.LocalInfoPage);
        }

        #endregion Windows Form Designer generated code
	}
}
