using System;
using System.Drawing;
using System.Windows.Forms;
using HS.Services;

namespace HS.Gui.Wizzard
{
    /// <summary>
    /// A page of a wizard. The wizard shows one page at a time and calls OnEnterPage when it is shown,
    /// OnNextPage then OnLeavePage when Next or Finish is clicked (both must return true to move on) and
    /// OnCancelPage when Cancel is clicked (true lets the wizard close). The page's own OK button
    /// (shown where the wizard hides its Next button, or while resuming) moves on the same way.
    /// </summary>
    public class WizzardBasePage : UserControl
    {
        protected readonly Button OkButton = new Button { Name = "OkButton", Visible = false, Size = new Size(72, 24) };
        protected readonly Button SaveFormDataButton = new Button { Name = "SaveFormDataButton", Visible = false, Size = new Size(120, 24) };

        public WizzardBasePage()
        {
            OkButton.Text = Language.GetString("OK");
            SaveFormDataButton.Text = Language.GetString("SF_46");
            OkButton.Click += (s, e) => Host?.OnPageOk(this);
            SaveFormDataButton.Click += (s, e) => Owner?.ReturnFromResume();
            Controls.Add(OkButton);
            Controls.Add(SaveFormDataButton);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            OkButton.Location = new Point(ClientSize.Width - OkButton.Width - 8, ClientSize.Height - OkButton.Height - 8);
            SaveFormDataButton.Location = new Point(OkButton.Left - SaveFormDataButton.Width - 8, OkButton.Top);
            OkButton.BringToFront();
            SaveFormDataButton.BringToFront();
        }

        /// <summary>Text key (or text) of the page's title; by default PageTitle.</summary>
        public virtual string TitleToken => PageTitle;

        /// <summary>Text key (or text) of the page's description; by default PageDescription.</summary>
        public virtual string InfoToken => PageDescription;

        public string PageTitle { get; set; }

        public string PageDescription { get; set; }

        public virtual void OnEnterPage()
        {
        }

        public virtual bool OnNextPage()
        {
            return true;
        }

        public virtual bool OnLeavePage()
        {
            return true;
        }

        public virtual bool OnCancelPage()
        {
            return true;
        }

        /// <summary>The page's parameters (named texts the wizard and its pages hand on).</summary>
        public WizzardParams Params { get; } = new WizzardParams();

        /// <summary>The page that carries the resume texts of the wizard this page belongs to.</summary>
        public WizzardBasePage MC_Params => Owner?.LastResumePage;

        /// <summary>True while the wizard shows this page as its resume page.</summary>
        public bool IsResuming { get; internal set; }

        /// <summary>The wizard form holding the page.</summary>
        protected WizzardForm Host => ParentForm as WizzardForm;

        /// <summary>The HS wizard form holding the page (null in other wizards).</summary>
        public WizzardBaseForm Owner => ParentForm as WizzardBaseForm;

        public Color ErrorColor => Color.LightPink;

        public void ShowError(string message)
        {
            System.Windows.Forms.MessageBox.Show(this, message, Language.GetString(TitleToken ?? ""), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowError(Error error)
        {
            ShowError(error.Message + (string.IsNullOrEmpty(error.Details) ? "" : "\n\n" + error.Details));
        }

        // The wizard's header and buttons, as the device wizard's pages reach them.
        public Control CaptionPanel => Host?.CaptionPanel;

        public Button NextButton => Host?.NextButton;

        public void SetCurrentOption(int option) => Host?.SetCurrentOption(option);

        public void SetNextButtonText(string text) => Host.NextButton.Text = text;

        public void SetCancelButtonText(string text) => Host.CancelButton.Text = text;
    }
}
