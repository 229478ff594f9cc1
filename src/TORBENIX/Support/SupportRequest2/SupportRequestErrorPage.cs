/*
 * Wizard page that collects what went wrong: nine cause checkboxes built in a loop, a source text
 * box, a free description and an optional forum flag. OnEnterPage restores only the two text boxes
 * from SupportInfo; the checkboxes are not set from it. OnNextPage runs CheckLazyDescription and
 * then ValidateInput, which calls CollectInput to write the answers into SupportInfo, and finally
 * moves the wizard itself. All visible texts are fetched from HS.Services.Language by key when the
 * controls are built.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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

        public SupportRequestErrorPage()
        {
            InitializeComponent();
        }

        #region properties
        public override string TitleToken { get { return Texts.SupportRequestErrorHeadlineDevice; } }
        public override string InfoToken { get { return Texts.SupportRequestErrorMessage; } }
        #endregion

        #region methods
        #region overrides
        public override void OnEnterPage()
        {
            // Null values become empty text.
            TvChannelTextBox.Text = SupportInfo.ErrorSource ?? "";
            DescriptionTextBox.Text = SupportInfo.ErrorDescription ?? "";
        }

        /// <summary>
        /// Navigation is done here through Wizard.NextPage, and false is returned so the wizard's
        /// default next step does not also run.
        /// </summary>
        public override bool OnNextPage()
        {
            // The order matters: the description check for Cause7CheckBox runs first and shows its
            // own message, so the general message from ValidateInput is not shown on top of it.
            if (CheckLazyDescription() || !ValidateInput())
                return false;
            this.Wizard.NextPage(SupportRequestWizard._ID, true, true);
            return false;
        }

        public override bool OnCancelPage()
        {
            // Cancelling needs no confirmation on this page.
            return true;
        }
        #endregion

        /// <summary>
        /// Returns a new array on each use, in index order 0 to 8. This is the same order
        /// InitializeComponent used when it placed box i at x = 106 + 170 * (i % 2), y = 28 + 22 *
        /// (i / 2); for example, box 5 sits at (276, 72) and box 8 at (106, 116).
        /// </summary>
        private CheckBox[] Causes => new[] { Cause0CheckBox, Cause1CheckBox, Cause2CheckBox, Cause3CheckBox, Cause4CheckBox, Cause5CheckBox, Cause6CheckBox, Cause7CheckBox, Cause8CheckBox };

        /// <summary>At least one cause or a description; then the input is taken.</summary>
        private bool ValidateInput()
        {
            // A description of only whitespace counts as empty. Input reaches SupportInfo only
            // after this check passes.
            if (!Causes.Any(c => c.Checked) && DescriptionTextBox.Text.Trim() == "")
            {
                System.Windows.Forms.MessageBox.Show(HS.Services.Language.GetString("SF_26"));
                return false;
            }
            CollectInput();
            return true;
        }

        /// <summary>"Something else" needs a description.</summary>
        private bool CheckLazyDescription()
        {
            if (DescriptionTextBox.Text.Trim() == "" && Cause7CheckBox.Checked)
            {
                System.Windows.Forms.MessageBox.Show(HS.Services.Language.GetString("SF_42"));
                // Focus moves to the description so it can be typed right away.
                DescriptionTextBox.Focus();
                return true;
            }
            return false;
        }

        private void CollectInput()
        {
            // Joins the texts of the checked boxes in Causes order, so boxes 1 and 4 give "text of
            // 1, text of 4". With no box checked the result is an empty string, which
            // ValidateInput allows when a description exists.
            SupportInfo.ErrorCause = string.Join(", ", Causes.Where(c => c.Checked).Select(c => c.Text));
            SupportInfo.ErrorDescription = DescriptionTextBox.Text;
            SupportInfo.ErrorSource = TvChannelTextBox.Text;
            // Any earlier Forum entry is removed first, so passing this page again adds at most
            // one, and unticking the box drops it.
            SupportInfo.Additionals.RemoveAll(a => a.Key == "Forum");
            if (checkBoxCaseForumLink.Checked)
                SupportInfo.Additionals.Add(new KeyValuePair<string, string>("Forum", checkBoxCaseForumLink.Text));
        }
        #region destructor
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tool tip created in InitializeComponent.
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
            this.components = new System.ComponentModel.Container();
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.ImageLeft = new PictureBox { Name = "ImageLeft", Location = new System.Drawing.Point(8, 8), Size = new System.Drawing.Size(90, 90), SizeMode = PictureBoxSizeMode.Zoom, Image = global::TORBENIX.TORBENIXResources.ImageManager.GetImage("Gui/Dialogs.WizzardWatermark") };
            this.ErrorCauseLabel = new Label { Name = "ErrorCauseLabel", Location = new System.Drawing.Point(106, 8), Size = new System.Drawing.Size(340, 16) };
            this.Controls.AddRange(new Control[] { this.ImageLeft, this.ErrorCauseLabel });
            string[] causeKeys = { "SF_17", "SF_18", "SF_19", "SF_20", "SF_21", "SF_27", "SF_28", "SF_29", "SF_31" };
            CheckBox[] causes = new CheckBox[causeKeys.Length];
            for (int i = 0; i < causes.Length; i++)
            {
                causes[i] = new CheckBox { Name = "Cause" + i + "CheckBox", Text = HS.Services.Language.GetString(causeKeys[i]), Location = new System.Drawing.Point(106 + 170 * (i % 2), 28 + 22 * (i / 2)), Size = new System.Drawing.Size(168, 20) };
                this.Controls.Add(causes[i]);
            }
            this.Cause0CheckBox = causes[0]; this.Cause1CheckBox = causes[1]; this.Cause2CheckBox = causes[2];
            this.Cause3CheckBox = causes[3]; this.Cause4CheckBox = causes[4]; this.Cause5CheckBox = causes[5];
            this.Cause6CheckBox = causes[6]; this.Cause7CheckBox = causes[7]; this.Cause8CheckBox = causes[8];
            this.TvChannelLabel = new Label { Name = "TvChannelLabel", Location = new System.Drawing.Point(106, 143), AutoSize = true };
            this.TvChannelTextBox = new TextBox { Name = "TvChannelTextBox", Location = new System.Drawing.Point(200, 140), Size = new System.Drawing.Size(246, 20) };
            this.DescriptionLabel = new Label { Name = "DescriptionLabel", Location = new System.Drawing.Point(106, 168), AutoSize = true };
            this.DescriptionTextBox = new TextBox { Name = "DescriptionTextBox", Location = new System.Drawing.Point(106, 186), Size = new System.Drawing.Size(340, 100), Multiline = true, ScrollBars = ScrollBars.Vertical };
            this.checkBoxCaseForumLink = new CheckBox { Name = "checkBoxCaseForumLink", Location = new System.Drawing.Point(106, 292), Size = new System.Drawing.Size(340, 20) };
            this.label2 = new Label { Name = "label2", Location = new System.Drawing.Point(106, 316), Size = new System.Drawing.Size(340, 32) };
            this.Controls.AddRange(new Control[] { this.TvChannelLabel, this.TvChannelTextBox, this.DescriptionLabel, this.DescriptionTextBox, this.checkBoxCaseForumLink, this.label2 });
            this.ErrorCauseLabel.Text = HS.Services.Language.GetString("SF_22");
            this.TvChannelLabel.Text = HS.Services.Language.GetString("SF_24");
            this.DescriptionLabel.Text = HS.Services.Language.GetString("SF_11");
            this.checkBoxCaseForumLink.Text = HS.Services.Language.GetString("SupportRequestErrorPage.Forum");
            this.label2.Text = HS.Services.Language.GetString("SF_26");
            this.Name = "SupportRequestErrorPage";
            this.Size = new System.Drawing.Size(456, 356);
		}
        #endregion
        #endregion
    }
}
