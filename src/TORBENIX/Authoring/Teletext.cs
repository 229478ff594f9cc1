/*
 * Shows one teletext page of a recording at a time. Load builds the transport-stream reader and
 * the decoder for the track's PID, then renders the start page. Every way of moving (the buttons,
 * Page Up and Page Down, a typed number) ends in loadTeletext(int), which updates currPageNumber,
 * the page box and the text. The decoder and StartPTS must exist before any of these handlers
 * runs, and Load sets them up. Closing the form closes the reader.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.Support;
using TORBENIX.TS;

namespace TORBENIX.Authoring
{
    /// <summary>
    /// Picks the teletext page of a recording's subtitles: the recording's teletext (one PID) is
    /// decoded, one page shown at a time with the text of each of its contents and the time it came
    /// (from the recording's start); Next and Back (or Page Down and Page Up) or a typed page number
    /// with Enter change the page; OK gives it back in Page.
    /// </summary>
    public class Teletext : Form
    {
        /// <summary>
        /// Static, so every instance shows the path of the most recently constructed dialog.
        /// </summary>
        static string thePath;

        private readonly VideoTrack recording;
        private readonly TeletextTrack teletextTrack;

        private TSreader mTelevisionFile;
        /// <summary>
        /// Holds the wraparound result only for the last content rendered.
        /// </summary>
        private bool PtsRolled;
        /// <summary>
        /// Milliseconds of the recording's first PTS; multiplying by 90 turns it into 90 kHz ticks
        /// to compare with page PTS values.
        /// </summary>
        private int StartPTS;
        private DecodeTeletext thisTeletext;
        /// <summary>
        /// Also the value returned through Page after OK.
        /// </summary>
        private int currPageNumber;
        private string logMessage;

        private IContainer components;
        private TextBox pageBox;
        private Label pageLabel;
        private Label subtitleLabel;
        private TextBox pathBox;
        private Button nextButton;
        private Label titleLabel;
        private Button backButton;
        private Button okButton;
        private RichTextBox subtitleBox;
        private Button cancelButton;
        private Panel buttonPanel;
        private ToolTip toolTip;

        public Teletext()
        {
            InitializeComponent();
        }

        /// <summary>The dialog for the teletext track of the recording, starting at its subtitle page.</summary>
        public Teletext(VideoTrack recording, TeletextTrack teletextTrack) : this()
        {
            this.recording = recording;
            this.teletextTrack = teletextTrack;
            thePath = recording.FilePath;
        }

        /// <summary>The page chosen.</summary>
        public int Page => currPageNumber;

        private void loadTeletext()
        {
            // The pages of the whole recording; times count from its first PTS (in ms).
            pathBox.Text = thePath;
            mTelevisionFile = new TSreader(recording);
            thisTeletext = new DecodeTeletext(mTelevisionFile, teletextTrack.PID);
            // Without a first PTS, times are counted from zero.
            StartPTS = (int)(recording.FirstPts?.TotalMilliseconds ?? 0);
            int page = teletextTrack.SubtitlePage;
            // Example: if subtitle page 888 is absent and pages 100 and 150 were decoded, the
            // first key Pages yields is shown; if no pages were decoded at all, 888 is kept and
            // shows the no-text message.
            loadTeletext(thisTeletext.Pages.ContainsKey(page) || thisTeletext.Pages.Count == 0 ? page : thisTeletext.Pages.Keys.First());
        }

        private void loadTeletext(int pageNum)
        {
            currPageNumber = pageNum;
            pageBox.Text = pageNum.ToString();
            StringBuilder text = new StringBuilder();
            if (thisTeletext.Pages.TryGetValue(pageNum, out var contents))
                foreach (TeletextPage page in contents)
                {
                    // A PTS more than half the 33-bit range below the start lies past a wraparound;
                    // one a little before the start is shown at the start.
                    long ticks = page.Pts.Ticks - StartPTS * 90L;
                    // Example: a start of 1000 ms gives 90000, so a PTS of 135000 gives 45000
                    // ticks. A start of 95,000,000 ms gives 8,550,000,000, so a PTS of 900,000
                    // gives -8,549,100,000; that is below -2^32, so 2^33 is added, giving
                    // 40,834,592.
                    PtsRolled = ticks < -(1L << 32);
                    text.AppendLine(new Timestamp(PtsRolled ? ticks + (1L << 33) : Math.Max(0, ticks)).ToString());
                    // The first row is left out; blank rows are dropped and the rest are trimmed.
                    foreach (string row in page.Rows.Skip(1).Where(row => row.Trim().Length > 0))
                        text.AppendLine(row.Trim());
                    text.AppendLine();
                }
            else
                text.Append("Page " + pageNum + " has no text in this recording.");
            UpdateSubtitleInfo(text.ToString());
        }

        private void UpdateSubtitleInfo(string text)
        {
            subtitleBox.Text = text;
        }

        private void Teletext_FormClosing(object sender, FormClosingEventArgs e)
        {
            mTelevisionFile?.Close();
            // Nulling the reader makes a second close do nothing.
            mTelevisionFile = null;
        }
        private void Teletext_Load(object sender, EventArgs e)
        {
            loadTeletext();
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            // The second argument of NextPage picks the direction: false goes forward, true goes
            // back.
            loadTeletext(thisTeletext.NextPage(currPageNumber, false));
        }

        private void backButton_Click(object sender, EventArgs e)
        {
            loadTeletext(thisTeletext.NextPage(currPageNumber, true));
        }

        private void Teletext_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see these keys even while the page box has focus.
            if (e.KeyCode == Keys.PageDown || e.KeyCode == Keys.PageUp)
            {
                loadTeletext(thisTeletext.NextPage(currPageNumber, e.KeyCode == Keys.PageUp));
                e.Handled = true;
            }
        }

        private void pageBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            // SuppressKeyPress keeps the Enter from reaching the text box.
            e.Handled = e.SuppressKeyPress = true;
            // Only 100 to 899 are accepted; anything else puts the current page number back in the
            // box.
            if (int.TryParse(pageBox.Text, out int page) && page >= 100 && page <= 899)
                loadTeletext(page);
            else
                pageBox.Text = currPageNumber.ToString();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog; OK has no DialogResult of its own,
            // unlike Cancel.
            DialogResult = DialogResult.OK;
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            return base.ProcessKeyPreview(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ClientSize = new Size(480, 408);
            toolTip = new ToolTip(components);
            titleLabel = new Label { Location = new Point(12, 12), AutoSize = true, Text = "Choose the teletext page of the subtitles." };
            pathBox = new TextBox { Location = new Point(12, 36), Width = 456, ReadOnly = true, TabStop = false, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            pageLabel = new Label { Location = new Point(12, 71), AutoSize = true, Text = "Page:" };
            pageBox = new TextBox { Location = new Point(60, 68), Width = 50, MaxLength = 3 };
            backButton = new Button { Location = new Point(120, 66), Size = new Size(60, 26), Text = "< Back" };
            nextButton = new Button { Location = new Point(186, 66), Size = new Size(60, 26), Text = "Next >" };
            subtitleLabel = new Label { Location = new Point(12, 102), AutoSize = true, Text = "Text of the page:" };
            subtitleBox = new RichTextBox { Location = new Point(12, 122), Size = new Size(456, 230), ReadOnly = true, Font = new Font(FontFamily.GenericMonospace, 10),
                Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom };
            buttonPanel = new Panel { Dock = DockStyle.Bottom, Size = new Size(480, 44) };
            okButton = new Button { Location = new Point(300, 9), Size = new Size(80, 26), Text = "OK", Anchor = AnchorStyles.Right | AnchorStyles.Top };
            cancelButton = new Button { Location = new Point(388, 9), Size = new Size(80, 26), Text = "Cancel", Anchor = AnchorStyles.Right | AnchorStyles.Top, DialogResult = DialogResult.Cancel };
            buttonPanel.Controls.AddRange(new Control[] { okButton, cancelButton });
            toolTip.SetToolTip(pageBox, "Type a page number and press Enter.");
            toolTip.SetToolTip(nextButton, "Next page (Page Down)");
            toolTip.SetToolTip(backButton, "Previous page (Page Up)");
            Controls.AddRange(new Control[] { titleLabel, pathBox, pageLabel, pageBox, backButton, nextButton, subtitleLabel, subtitleBox, buttonPanel });
            Text = "Teletext";
            KeyPreview = true;
            CancelButton = cancelButton;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            Load += Teletext_Load;
            FormClosing += Teletext_FormClosing;
            KeyDown += Teletext_KeyDown;
            pageBox.KeyDown += pageBox_KeyDown;
            nextButton.Click += nextButton_Click;
            backButton.Click += backButton_Click;
            okButton.Click += okButton_Click;
        }

        /// <summary>
        /// Runs once before any instance, so thePath is empty until a recording is given.
        /// </summary>
        static Teletext()
        {
            thePath = string.Empty;
        }
    }
}
