using System.ComponentModel;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Helper;
using HS.Gui.Components;
using DVR.Languages;
using DVR.Scripting.Wizard.Pages;
using DVR.Gui;
using HS.Helper;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>
    /// This page ist choosed for collecting the information about machine problems as well as
    /// human errors. It contains a list of options, where a human error may occur, possible errors
    /// for the device as well as an input box for technical informations (a simple textbox)
    /// </summary>
    public class SupportRequestErrorPage : global::TORBENIX.Support.SupportRequest.SupportRequestPage
    {
        #region members
        private System.ComponentModel.IContainer components;
        System.Windows.Forms.ToolTip FormToolTip;
        #region components
        System.Windows.Forms.TextBox TvChannelTextBox;
        System.Windows.Forms.Label TvChannelLabel;
        System.Windows.Forms.CheckBox Cause8CheckBox;
        System.Windows.Forms.CheckBox Cause7CheckBox;
        System.Windows.Forms.CheckBox Cause6CheckBox;
        System.Windows.Forms.CheckBox Cause5CheckBox;
        System.Windows.Forms.CheckBox Cause4CheckBox;
        System.Windows.Forms.CheckBox Cause3CheckBox;
        System.Windows.Forms.CheckBox Cause2CheckBox;
        System.Windows.Forms.CheckBox Cause0CheckBox;
        System.Windows.Forms.CheckBox Cause1CheckBox;
        System.Windows.Forms.Label DescriptionLabel;
        System.Windows.Forms.TextBox DescriptionTextBox;
        System.Windows.Forms.Label ErrorCauseLabel;
        System.Windows.Forms.PictureBox ImageLeft;
        private Label label2;
        private CheckBox checkBoxCaseForumLink;
        #endregion
        #endregion

        #region properties
        public override string TitleToken { get { return Texts.SupportRequestErrorHeadlineDevice; } }
        public override string InfoToken { get { return Texts.SupportRequestErrorMessage; } }
        #endregion

        #region methods
        #region overrides
        public override void OnEnterPage()
        {
        }

        /// <summary>
        /// Navigation is done here through Wizard.NextPage, and false is returned so the wizard's
        /// default next step does not also run.
        /// </summary>
        public override bool OnNextPage()
        {
            this.Wizard.NextPage(SupportRequestWizard._ID, true, true);
            return false;
        }

        public override bool OnCancelPage()
        {
            return true;
        }
        #endregion

        private bool ValidateInput()
        {
            return false;
        }

        private bool CheckLazyDescription()
        {
            return false;
        }

        private void CollectInput()
        {
        }
        #region destructor
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region initialization class
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
		}
        #endregion
        #endregion
    }
}
