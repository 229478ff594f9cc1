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
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using TORBENIX.Services.SupportV04;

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
        System.Windows.Forms.LinkLabel DemoBrowser;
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
            InitializeComponent();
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
            SearchOperatorComboBox.SelectedIndex = 0;
            SearchTextBox.Text = SearchString;
            if (!string.IsNullOrEmpty(SearchString))
                SearchButton_Click(sender, e);
        }
        #endregion
        #region buttons
        /// <summary>
        /// On searchButton is clicked. Figures out if the search results are new and opens a browser.
        /// </summary>
        private void SearchButton_Click(object sender, System.EventArgs e)
        {
            SearchString = SearchTextBox.Text;
            try
            {
                using (SupportV05Service service = new SupportV05Service())
                    ShowVideos(service.GetSupportVideo(TORBENIX.Services.Properties.Settings.Default.Guid, Enum.TryParse(DVR.i18N.Language.CurrentCulture.Iso3Lang, out LanguageCode language) ? language : LanguageCode.eng,
                        (SearchOperatorType)SearchOperatorComboBox.SelectedItem, SearchString, (int)DVR.Basics.Product.PRODUCT_ID.CurrentProduct).Value);
            }
            catch (Exception ex)
            {
                HS.Gui.MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows the videos of the service's HTML answer in the browser, which is a link label (Mono has
        /// no web browser engine): each link's title on a line of its own, linked to its video.
        /// </summary>
        private void ShowVideos(string html)
        {
            var videos = Regex.Matches(html ?? "", "<a [^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Cast<Match>()
                .Select(m => new[] { WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<[^>]*>", "")), WebUtility.HtmlDecode(m.Groups[1].Value) }).ToList();
            DemoBrowser.Text = videos.Count == 0 ? "No videos found." : string.Join("\n", videos.Select(v => v[0]));
            DemoBrowser.Links.Clear();
            int start = 0;
            foreach (string[] video in videos)
            {
                DemoBrowser.Links.Add(start, video[0].Length, video[1]);
                start += video[0].Length + 1;
            }
        }

        /// <summary>A video's link opens the video.</summary>
        private void DemoBrowser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.ShowWebHelp((string)e.Link.LinkData, "", WebHelpHelper.HelpFlags.Null);
        }

        /// <summary>
        /// On closeButton is clicked. The online-search form will close.
        /// </summary>
        private void CloseButton_Click(object sender, System.EventArgs e)
        {
            Close();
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
            if (e.KeyCode == Keys.Enter)
                SearchButton_Click(sender, e);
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

        /// <summary>F1 asks for help also where the system sends no help message for it (Mono).</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData != Keys.F1)
                return base.ProcessCmdKey(ref msg, keyData);
            OnHelpRequested(new HelpEventArgs(MousePosition));
            return true;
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
            this.label1 = new System.Windows.Forms.Label();
            this.SearchTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SearchOperatorComboBox = new System.Windows.Forms.ComboBox();
            this.SearchButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.DemoBrowser = new System.Windows.Forms.LinkLabel();
            this.CloseButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Search for:";
            // 
            // SearchTextBox
            // 
            this.SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchTextBox.Location = new System.Drawing.Point(120, 12);
            this.SearchTextBox.Name = "SearchTextBox";
            this.SearchTextBox.Size = new System.Drawing.Size(330, 20);
            this.SearchTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SearchTextBox_KeyUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Text = "Find the words:";
            // 
            // SearchOperatorComboBox
            // 
            this.SearchOperatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SearchOperatorComboBox.Items.AddRange(new object[] { SearchOperatorType.AND, SearchOperatorType.OR });
            this.SearchOperatorComboBox.Location = new System.Drawing.Point(120, 41);
            this.SearchOperatorComboBox.Name = "SearchOperatorComboBox";
            this.SearchOperatorComboBox.Size = new System.Drawing.Size(80, 21);
            // 
            // SearchButton
            // 
            this.SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SearchButton.Location = new System.Drawing.Point(462, 10);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(80, 23);
            this.SearchButton.Text = "Search";
            this.SearchButton.Click += new System.EventHandler(this.SearchButton_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 76);
            this.label3.Name = "label3";
            this.label3.Text = "Videos:";
            // 
            // DemoBrowser
            // 
            this.DemoBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.DemoBrowser.BackColor = System.Drawing.SystemColors.Window;
            this.DemoBrowser.Location = new System.Drawing.Point(12, 96);
            this.DemoBrowser.Name = "DemoBrowser";
            this.DemoBrowser.Padding = new System.Windows.Forms.Padding(4);
            this.DemoBrowser.Size = new System.Drawing.Size(530, 280);
            this.DemoBrowser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DemoBrowser_LinkClicked);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(462, 386);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(80, 23);
            this.CloseButton.Text = "Close";
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // SupportVideoForm
            // 
            this.CancelButton = this.CloseButton;
            this.ClientSize = new System.Drawing.Size(554, 421);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SearchTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.SearchOperatorComboBox);
            this.Controls.Add(this.SearchButton);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.DemoBrowser);
            this.Controls.Add(this.CloseButton);
            this.MinimizeBox = false;
            this.Name = "SupportVideoForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Support videos";
            this.Load += new System.EventHandler(this.SupportVideoForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
        #endregion
        #endregion
    }
}
