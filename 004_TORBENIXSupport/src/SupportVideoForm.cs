using System;
using System.ComponentModel;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Components;
using HS.Gui.Helper;
using HS.Helper;
using DVR.Gui;
using DVR.Languages;
using DVR.Exceptions;

namespace TORBENIX.Support
{
    /// <summary>
    /// This ist the form for the online-video-search. When opened, this form tries to
    /// connect to and browse the online video archive to see informations about
    /// problems and solutions relative to the DVR-MS version 3.0.0 or higher
    /// </summary>
    public class SupportVideoForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        System.Windows.Forms.WebBrowser DemoBrowser;
        string _searchString;
        System.Windows.Forms.TextBox SearchTextBox;
        System.Windows.Forms.Button SearchButton;
        System.Windows.Forms.ComboBox SearchOperatorComboBox;
        System.Windows.Forms.Label label1;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.Button CloseButton;
        System.Windows.Forms.Label label3;
        #region constructors and destructors
        public SupportVideoForm()
        {
        }
        #endregion
        #region methods
        #region events
        #region general
        /// <summary>
        /// On SupportVideoForm load. The given search criterias are loaded and a initial online search will
        /// be executed
        /// </summary>
        private void SupportVideoForm_Load(object sender, System.EventArgs e)
        {
        }
        #endregion
        #region buttons
        /// <summary>
        /// On searchButton is clicked. Figures out if the search results are new and opens a browser.
        /// </summary>
        private void SearchButton_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// On closeButton is clicked. The online-search form will close.
        /// </summary>
        private void CloseButton_Click(object sender, System.EventArgs e)
        {
        }
        #endregion
        #endregion
        #region properties
        public string SearchString
        {
            get { return _searchString; }
            set { _searchString = value; }
        }
        #endregion
        #region WebBrowser
        private void DemoBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }
        #endregion
        #region keyboard events
        private void SearchTextBox_KeyUp(object sender, KeyEventArgs e)
        {
        }
        #endregion
        #endregion
        #region helper
        #region compatibilty
        /// <summary>
        /// F1 opens the web help page for the video search. The event is marked handled so the
        /// default help does not also open.
        /// </summary>
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // The help call is wrapped in this helper so it runs with the assembly image as the
            // default control image.
            this.InvokeWithAssemblyImageAsControlDefaultImage(() =>
            {
                this.ShowWebHelp(ProductInformation.HelpbaseUrl, "/recorder/searchvideo.htm", WebHelpHelper.HelpFlags.Null);
            });
            hevent.Handled = true;
        }
        #endregion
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

        private void InitializeComponent()
        {
		}
        #endregion
        #endregion
    }
}
