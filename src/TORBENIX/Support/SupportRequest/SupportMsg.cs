/*
 * Hosts the support-request wizard and the state its pages share. Building the form loads
 * SupportInfo, falling back to a placeholder analysis text, creates the static SupportHelper and
 * records each of its files by name and size in the agent properties. Pages such as
 * SupportRequestErrorPage read SupportMsg.SupportHelper and SupportMsg.SupportInfo, so they depend
 * on this having run. SetupPages fixes the page order, and each page change copies the user name
 * from MessageUserPage into the last page's parameters.
 */
using System.IO;
using System.Windows.Forms;

using HS.Gui.Wizzard;

using HS.Services;

namespace TORBENIX.Support.SupportRequest
  {
    /// <summary>
    /// TVService SupportMessage implementation.
    /// </summary>
    public class SupportMsg : WizzardBaseForm
      {
        #region members

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Static, so every wizard page sees the same info object, and it outlives any one instance
        /// of this form until it is replaced.
        /// </summary>
        private static SupportInfo _supportInfo = new SupportInfo();
        private static SupportHelper _supportHelper;

        #endregion

        #region members and properties

        /// <summary>
        /// gets the SupportInfo
        /// </summary>
        public static SupportInfo SupportInfo
          {
            get { return _supportInfo; }
            set { _supportInfo = value; }
          } // SupportInfo

        internal static SupportHelper SupportHelper
          {
            get { return _supportHelper; }
            set { _supportHelper = value; }
          } // SupportHelper

        #endregion  

        #region initialization

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SupportMsg()
          {
            InitializeComponent();
          } // ctor

        /// <summary>
        /// Default dispose.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
          {
            base.Dispose(disposing);

            if (disposing)
              components.Dispose();
          } // Dispose

        /// <summary>
        /// Required member for the wizzard pattern.
        /// </summary>
        public override void SetupPages()
          {
            // Pages run in the order added. A SupportRequestResumePage appears in the sequence,
            // and a separate instance is registered as the resume page.
            base.AddPage(new MessageUserPage());
            base.AddPage(new MessageTypePage());
            base.AddPage(new SupportRequestResumePage());
            base.AddPage(new SupportRequestErrorPage());
            base.AddResumePage(new SupportRequestResumePage());
          } // SetupPages
        #endregion

        #region component designer

        /// <summary>
        /// With two helper files the loop writes File.Name.0, File.Size.0, File.Name.1 and
        /// File.Size.1. FileInfo.Length throws if a listed file does not exist, which stops the
        /// form's construction.
        /// </summary>
        private void InitializeComponent()
          {
            this.components = new System.ComponentModel.Container();
            this.SupportOptions = new OptionMask(((OptionMask)(((((((((OptionMask.HideFinishButton | OptionMask.HideBannerImage)
                    | OptionMask.HideCancelButton)
                    | OptionMask.HideHolderOutline)
                    | OptionMask.HideNextButton)
                    | OptionMask.HideOptionButton)
                    | OptionMask.OverrideHelpButton)
                    | OptionMask.HideBackButton)
                    | OptionMask.OverrideBannerPosition)
                    | OptionMask.OverrideBannerImage)));
            this.FormStyle = new HS.Gui.Wizzard.WizzardBaseStyle();
            this.SuspendLayout();

            // 
            // Setup the style for the wizzard!
            // 
            this.FormStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,  ((byte)(0)));
            this.FormStyle.BackgroundColor = System.Drawing.Color.White;
            this.FormStyle.BackgroundColorLight = System.Drawing.Color.White;
            this.FormStyle.BackgroundColorDark = System.Drawing.Color.White;
            this.FormStyle.TitleColor = System.Drawing.SystemColors.ControlDarkDark;
            this.FormStyle.NextButtonColor = System.Drawing.Color.Black;
            this.FormStyle.CancelButtonColor = System.Drawing.Color.Black;
            this.FormStyle.FinishButtonColor = System.Drawing.Color.Black;
            this.FormStyle.HelpButtonColor = System.Drawing.Color.Black;
            this.FormStyle.BackButtonColor = System.Drawing.Color.Black;
            this.FormStyle.ClickButtonColor = System.Drawing.Color.DodgerBlue;
            this.FormStyle.OptionButtonColor = System.Drawing.Color.Black;
            this.FormStyle.InfoTitleColor = System.Drawing.Color.Gray;
            this.FormStyle.InfoBodyColor = System.Drawing.Color.Gray;
            this.FormStyle.InfoHeadingColor = System.Drawing.Color.Black;
            this.FormStyle.OutlineSpacing = 7;
            this.FormStyle.ImagePadding = 10;
            this.FormStyle.HolderColor = System.Drawing.Color.White;
            this.FormStyle.BannerAlign = HS.Gui.Wizzard.WizzardImageAlign.AlignCenter;
            this.FormStyle.LeftBarBitmap = Support.Properties.Resources.WizzardLeft;
            this.FormStyle.BottomBarBitmap = Support.Properties.Resources.WizBottom;            
            // 
            // SupportMsg
            // 
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "SupportMsg";
            this.Text = Language.GetString("SupportRequest");
            
            // Load info data from file or set default
            if (!_supportInfo.Load())
              _supportInfo.LongLogAnalyze = "***Bug??*** - No Analyzing result...";
            
            //Set SupportHelper into global static variable.
            _supportHelper = new SupportHelper(null);
            
            // Store support data file into attached storage
            int fileIndex = 0;
            foreach (string fileName in _supportHelper.ListOfFiles)
              {
                FileInfo fi = new FileInfo(fileName);
                MCAgentWizzard.agentParameters.Properties.SetProperty("File.Name." + fileIndex.ToString(), fi.FullName);
                MCAgentWizzard.agentParameters.Properties.SetProperty("File.Size." + fileIndex.ToString(), fi.Length.ToString());
                fileIndex++;
              } // foreach (string fileName in _supportHelper.ListOfFiles)
            
            this.ResumeAfterFinish = true;
            this.ResumeAfterCancel = true;
            this.ResumeAfterBack = true;
            this.FinishText = Language.GetString("SupportRequest");
            
            this.ResumeLastPage = true;
            
            this.ResumeLabel = Language.GetString("SF_7");

            this.LastResumePage.Params.SetProperty("ResumeLabel1", Language.GetString("SF_8"));
            this.LastResumePage.Params.SetProperty("ResumeLabel2", Language.GetString("SF_9"));
            
            this.TitleToken = "SF_4";
            this.InfoToken = "SF_5";
            
            this.ResumeAfterFinish = true;
          } // InitializeComponent
        #endregion

        #region WizzardBaseForm overrides

        /// <summary>
        /// gets called if we are changing pages
        /// </summary>
        /// <param name="lastPage">the previous page</param>
        /// <param name="newPage">the new page</param>
        public override void OnSelectedPageChangeing(WizzardBasePage lastPage, WizzardBasePage newPage)
          {
            base.OnSelectedPageChangeing(lastPage, newPage);
          } // OnSelectedPageChangeing

        /// <summary>
        /// gets called if we changed a page
        /// </summary>
        /// <param name="lastPage">the previous page</param>
        /// <param name="newPage">the new page</param>
        public override void OnSelectedPageChanged(WizzardBasePage lastPage, WizzardBasePage newPage)
          {
            // Store monitoring information in steps
            foreach (WizzardBasePage page in this.Pages)
              if (page.GetType() == typeof(MessageUserPage))
                this.LastPage.Params.SetProperty("UserName", ((MessageUserPage)page).TextUserName.Text);

            // The user name is copied after each page change, before the base handling runs, so
            // LastPage holds the current text of MessageUserPage's name box.
            base.OnSelectedPageChanged(lastPage, newPage);
          } // OnSelectedPageChanged

        #endregion
      } // SupportMsg

  } // namespace TORBENIX.Support.SupportRequest
