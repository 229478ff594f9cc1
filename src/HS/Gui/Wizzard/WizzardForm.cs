using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HS.Services;

namespace HS.Gui.Wizzard
{
    /// <summary>
    /// The wizard engine: a header with the page's title and description, a holder showing one page
    /// at a time, and Back, Next, Finish, Cancel and Help buttons. SetupPages (called when the form
    /// loads) adds the pages; the first one is then shown.
    /// </summary>
    public class WizzardForm : Form
    {
        private readonly List<WizzardBasePage> _pages = new List<WizzardBasePage>();
        private WizzardBasePage _selected;
        protected readonly Panel Header = new Panel { Height = 58, BackColor = SystemColors.Window };
        protected readonly Label TitleLabel = new Label { Location = new Point(10, 6), AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 9.75F, FontStyle.Bold) };
        protected readonly Label InfoLabel = new Label { Location = new Point(20, 28), AutoSize = true };
        protected readonly Label OptionLabel = new Label { AutoSize = true };
        protected readonly PictureBox Banner = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
        protected readonly PictureBox LeftBar = new PictureBox { SizeMode = PictureBoxSizeMode.StretchImage, Visible = false };
        protected readonly PictureBox BottomBar = new PictureBox { SizeMode = PictureBoxSizeMode.StretchImage, Visible = false };
        protected readonly Panel Holder = new Panel { AutoScroll = true, BackColor = SystemColors.Window };
        public readonly Button BackButton = new Button { Name = "BackButton" };
        public readonly Button NextButton = new Button { Name = "NextButton" };
        public readonly Button FinishButton = new Button { Name = "FinishButton" };
        public readonly Button HelpPageButton = new Button { Name = "HelpButton" };
        private readonly Button _cancelButton = new Button { Name = "CancelButton" };

        public WizzardForm()
        {
            ClientSize = new Size(500, 400);
            StartPosition = FormStartPosition.CenterParent;
            BackButton.Text = Language.GetString("Back");
            NextButton.Text = Language.GetString("Next");
            FinishButton.Text = Language.GetString("Finish");
            _cancelButton.Text = Language.GetString("Cancel");
            HelpPageButton.Text = Language.GetString("Help");
            BackButton.Click += (s, e) => ShowPreviousPage();
            NextButton.Click += (s, e) => OnPageOk(_selected);
            FinishButton.Click += (s, e) => OnPageOk(_selected);
            _cancelButton.Click += (s, e) => { if (_selected == null || _selected.OnCancelPage()) CancelWizard(); };
            HelpPageButton.Click += (s, e) => OnHelpRequested(new HelpEventArgs(Cursor.Position));
            Header.Controls.AddRange(new Control[] { TitleLabel, InfoLabel, OptionLabel, Banner });
            Controls.AddRange(new Control[] { Holder, LeftBar, BottomBar, Header, BackButton, NextButton, FinishButton, _cancelButton, HelpPageButton });
            base.CancelButton = _cancelButton;
        }

        /// <summary>The Cancel button (its text is set by the pages, e.g. "Exit").</summary>
        public new Button CancelButton => _cancelButton;

        /// <summary>The header panel with the page's title and description.</summary>
        public Control CaptionPanel => Header;

        public IEnumerable<WizzardBasePage> Pages => _pages;

        public WizzardBasePage LastPage => _pages.Count == 0 ? null : _pages[_pages.Count - 1];

        protected WizzardBasePage FirstPage => _pages.Count == 0 ? null : _pages[0];

        /// <summary>Adds the pages; called once when the form loads.</summary>
        public virtual void SetupPages()
        {
        }

        public void AddPage(WizzardBasePage page)
        {
            _pages.Add(page);
            Hold(page);
        }

        /// <summary>Puts the page, hidden, into the holder (a page that is no step of the wizard stays there).</summary>
        protected void Hold(WizzardBasePage page)
        {
            page.Visible = false;
            page.Location = Point.Empty;
            Holder.Controls.Add(page);
        }

        /// <summary>Called before the selected page changes.</summary>
        public virtual void OnSelectedPageChangeing(WizzardBasePage lastPage, WizzardBasePage newPage)
        {
        }

        /// <summary>Called after the selected page has changed.</summary>
        public virtual void OnSelectedPageChanged(WizzardBasePage lastPage, WizzardBasePage newPage)
        {
        }

        /// <summary>The page shown; setting it shows that page (added first when it is not one of the pages).</summary>
        public WizzardBasePage SelectedPage
        {
            get { return _selected; }
            set { ShowPage(value); }
        }

        protected override void OnLoad(EventArgs e)
        {
            SetupPages();
            Size fit = ClientSize;
            foreach (WizzardBasePage page in _pages)
                fit = new Size(Math.Max(fit.Width, page.Width + LeftBarWidth), Math.Max(fit.Height, page.Height + Header.Height + 44));
            ClientSize = fit;
            base.OnLoad(e);
            if (_pages.Count > 0 && _selected == null)
                ShowPage(_pages[0]);
        }

        private int LeftBarWidth => LeftBar.Visible && LeftBar.Image != null ? LeftBar.Image.Width : 0;

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutWizard();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutWizard();
        }

        /// <summary>Places header, holder and buttons (also while a derived form keeps its layout suspended).</summary>
        protected void LayoutWizard()
        {
            int width = ClientSize.Width, bottom = ClientSize.Height - 40;
            Header.SetBounds(0, 0, width, Header.Height);
            Banner.Location = new Point(width - Banner.Width - 4, 4);
            OptionLabel.Location = new Point(width - OptionLabel.Width - 8, Header.Height - OptionLabel.Height - 2);
            LeftBar.SetBounds(0, Header.Height, LeftBarWidth, bottom - Header.Height);
            BottomBar.SetBounds(0, bottom, width, 2);
            Holder.SetBounds(LeftBarWidth, Header.Height, width - LeftBarWidth, bottom - Header.Height);
            int x = width - 8;
            foreach (Button button in new[] { HelpPageButton, _cancelButton, FinishButton, NextButton, BackButton })
            {
                if (!button.Visible)
                    continue;
                x -= button.Width;
                button.Location = new Point(x, bottom + 8);
                x -= 6;
            }
        }

        /// <summary>Shows the page (adding it when it is not one of the pages yet) and enters it.</summary>
        protected void ShowPage(WizzardBasePage page)
        {
            if (page == null)
                return;
            if (!_pages.Contains(page))
                AddPage(page);
            WizzardBasePage last = _selected;
            OnSelectedPageChangeing(last, page);
            if (last != null && last != page)
                last.Visible = false;
            _selected = page;
            page.Visible = true;
            ShowCaption(page.TitleToken, page.InfoToken);
            UpdateButtons();
            page.OnEnterPage();
            OnSelectedPageChanged(last, page);
        }

        protected virtual void ShowCaption(string titleToken, string infoToken)
        {
            TitleLabel.Text = Language.GetString(titleToken ?? "");
            InfoLabel.Text = Language.GetString(infoToken ?? "");
        }

        /// <summary>Shows Back, Next and Finish as the position of the selected page allows.</summary>
        protected virtual void UpdateButtons()
        {
            int index = _pages.IndexOf(_selected);
            BackButton.Enabled = index > 0;
            NextButton.Enabled = index < _pages.Count - 1;
            FinishButton.Enabled = index == _pages.Count - 1;
            LayoutWizard();
        }

        /// <summary>Next, Finish or a page's OK: moves on when the page's OnNextPage and OnLeavePage allow it.</summary>
        internal virtual void OnPageOk(WizzardBasePage page)
        {
            if (page != null && page == _selected && page.OnNextPage() && page.OnLeavePage())
                ShowNextPage();
        }

        /// <summary>Shows the next page, or finishes the wizard after the last one.</summary>
        public void ShowNextPage()
        {
            int index = _pages.IndexOf(_selected);
            if (index + 1 < _pages.Count)
                ShowPage(_pages[index + 1]);
            else
                Finish();
        }

        public virtual void ShowPreviousPage()
        {
            int index = _pages.IndexOf(_selected);
            if (index > 0)
                ShowPage(_pages[index - 1]);
        }

        /// <summary>Shows the page given (a page or a page type); with null, the next page.</summary>
        public void NextPage(object page, bool validate, bool enter)
        {
            WizzardBasePage target = page as WizzardBasePage ?? _pages.Find(p => page is Type type && p.GetType() == type);
            if (target == null)
                ShowNextPage();
            else
                ShowPage(target);
        }

        /// <summary>The page the ready page moves to when the request is confirmed (set by its host).</summary>
        public object ConfirmPage { get; set; }

        /// <summary>The page the ready page moves to when the user cancels (set by its host).</summary>
        public object ErrorPageSupportHuman { get; set; }

        /// <summary>Ends the wizard with OK.</summary>
        public virtual void Finish()
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>Ends the wizard with Cancel (after the page's OnCancelPage allowed it).</summary>
        protected virtual void CancelWizard()
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>Marks the step the wizard is at (0 the first) in its header.</summary>
        public void SetCurrentOption(int option)
        {
            OptionLabel.Text = new string('\u25CF', option + 1);
            LayoutWizard();
            Refresh();
        }
    }
}
