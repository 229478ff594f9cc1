using System;
using System.Windows.Forms;

namespace HS.Gui.Wizzard
{
    /// <summary>
    /// The HS wizard: the engine of WizzardForm with options (SupportOptions), a style (FormStyle)
    /// and a resume page. With ResumeAfterFinish, ResumeAfterCancel or ResumeAfterBack the wizard
    /// does not close on Finish, Cancel or Back on its first page but shows its resume page
    /// (IsResuming set); there OK closes it and the save button goes back into the wizard, to the
    /// page left (ResumeLastPage) or to the first page.
    /// </summary>
    public class WizzardBaseForm : WizzardForm
    {
        private WizzardBasePage _leftPage;

        public WizzardBaseForm()
        {
            // Carries the resume texts (Params "ResumeLabel1", "ResumeLabel2") before the pages exist.
            LastResumePage = new WizzardBasePage();
        }

        public OptionMask SupportOptions { get; set; }

        public WizzardBaseStyle FormStyle { get; set; } = new WizzardBaseStyle();

        public bool ResumeAfterFinish { get; set; }

        public bool ResumeAfterCancel { get; set; }

        public bool ResumeAfterBack { get; set; }

        public bool ResumeLastPage { get; set; }

        /// <summary>Text of the Finish button.</summary>
        public string FinishText { get; set; }

        /// <summary>Text key of the description shown while resuming.</summary>
        public string ResumeLabel { get; set; }

        /// <summary>Text keys of the wizard's own title and description, shown for pages without one.</summary>
        public string TitleToken { get; set; }

        public string InfoToken { get; set; }

        public WizzardBasePage LastResumePage { get; private set; }

        /// <summary>The page shown when the wizard resumes.</summary>
        public WizzardBasePage ResumePage { get; private set; }

        public void AddResumePage(WizzardBasePage page)
        {
            ResumePage = page;
            Hold(page);
        }

        protected override void OnLoad(EventArgs e)
        {
            ApplyStyle();
            base.OnLoad(e);
        }

        private void ApplyStyle()
        {
            WizzardBaseStyle style = FormStyle;
            if (style.Font != null)
                Font = style.Font;
            BackColor = style.BackgroundColor;
            Header.BackColor = style.BackgroundColorLight;
            Holder.BackColor = style.HolderColor;
            Holder.Padding = new Padding(style.OutlineSpacing);
            Holder.BorderStyle = SupportOptions.Has(OptionMask.HideHolderOutline) ? BorderStyle.None : BorderStyle.FixedSingle;
            TitleLabel.ForeColor = style.InfoTitleColor;
            InfoLabel.ForeColor = style.InfoBodyColor;
            OptionLabel.ForeColor = style.InfoHeadingColor;
            BackButton.ForeColor = style.BackButtonColor;
            NextButton.ForeColor = style.NextButtonColor;
            FinishButton.ForeColor = style.FinishButtonColor;
            CancelButton.ForeColor = style.CancelButtonColor;
            HelpPageButton.ForeColor = style.HelpButtonColor;
            foreach (Button button in new[] { BackButton, NextButton, FinishButton, CancelButton, HelpPageButton })
                button.FlatAppearance.MouseDownBackColor = style.ClickButtonColor;
            LeftBar.Image = style.LeftBarBitmap;
            LeftBar.Visible = style.LeftBarBitmap != null;
            BottomBar.Image = style.BottomBarBitmap;
            BottomBar.Visible = style.BottomBarBitmap != null;
            Banner.Visible = !SupportOptions.Has(OptionMask.HideBannerImage);
            Banner.Padding = new Padding(style.ImagePadding);
            if (SupportOptions.Has(OptionMask.OverrideBannerPosition))
                Banner.Dock = style.BannerAlign == WizzardImageAlign.AlignCenter ? DockStyle.Fill : style.BannerAlign == WizzardImageAlign.AlignLeft ? DockStyle.Left : DockStyle.Right;
            if (SupportOptions.Has(OptionMask.OverrideBannerImage))
                Banner.Image = style.LeftBarBitmap;
            BackButton.Visible = !SupportOptions.Has(OptionMask.HideBackButton);
            NextButton.Visible = !SupportOptions.Has(OptionMask.HideNextButton);
            FinishButton.Visible = !SupportOptions.Has(OptionMask.HideFinishButton);
            CancelButton.Visible = !SupportOptions.Has(OptionMask.HideCancelButton);
            HelpPageButton.Visible = !SupportOptions.Has(OptionMask.OverrideHelpButton);
            if (FinishText != null)
                FinishButton.Text = FinishText;
        }

        protected override void ShowCaption(string titleToken, string infoToken)
        {
            base.ShowCaption(string.IsNullOrEmpty(titleToken) ? TitleToken : titleToken, string.IsNullOrEmpty(infoToken) ? InfoToken : infoToken);
            foreach (WizzardBasePage page in Pages)
                page.IsResuming = false;
            if (SelectedPage != null)
                ShowOkButton(SelectedPage, SupportOptions.Has(OptionMask.HideNextButton));
        }

        private static void ShowOkButton(WizzardBasePage page, bool visible)
        {
            page.Controls["OkButton"].Visible = visible;
            page.Controls["SaveFormDataButton"].Visible = page.IsResuming;
        }

        /// <summary>Shows the resume page (when there is one) instead of closing.</summary>
        public void Resume()
        {
            _leftPage = SelectedPage;
            WizzardBasePage page = ResumePage ?? LastResumePage;
            if (page.Parent == null)
                Hold(page);
            if (_leftPage != null)
                _leftPage.Visible = false;
            page.Visible = true;
            base.ShowCaption(page.TitleToken ?? TitleToken, ResumeLabel);
            page.IsResuming = true;
            ShowOkButton(page, true);
            BackButton.Enabled = NextButton.Enabled = FinishButton.Enabled = false;
            page.OnEnterPage();
        }

        private bool Resuming => (ResumePage ?? LastResumePage).IsResuming;

        /// <summary>Leaves the resume page: back to the page left (ResumeLastPage) or to the first page.</summary>
        public void ReturnFromResume()
        {
            WizzardBasePage page = ResumePage ?? LastResumePage;
            page.IsResuming = false;
            page.Visible = false;
            SelectedPage = ResumeLastPage && _leftPage != null ? _leftPage : FirstPage;
        }

        internal override void OnPageOk(WizzardBasePage page)
        {
            if (page != null && page.IsResuming)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
                base.OnPageOk(page);
        }

        public override void Finish()
        {
            if (ResumeAfterFinish && !Resuming)
                Resume();
            else
                base.Finish();
        }

        protected override void CancelWizard()
        {
            if (ResumeAfterCancel && !Resuming)
                Resume();
            else
                base.CancelWizard();
        }

        public override void ShowPreviousPage()
        {
            if (ResumeAfterBack && !Resuming && LastPage != null && SelectedPage == FirstPage)
                Resume();
            else
                base.ShowPreviousPage();
        }
    }
}
