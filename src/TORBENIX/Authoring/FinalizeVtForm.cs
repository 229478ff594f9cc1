/*
 * Runs the one-time finalizing of the current project into a disc from a dialog. A click on Author
 * calls AuthoringManager synchronously on the UI thread, and that call pumps messages while each
 * step's worker runs. Because of this, the 200 ms progress timer keeps redrawing the step labels
 * and bars from AuthoringManager.CurrentFunction, and Back can still set Cancelled. The progress
 * and out-of-space events are subscribed only for the length of the call. Once a run ends,
 * complete stays set and the Author button stays disabled.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OBTARIX.Gui;
using OBTARIX.Gui.CommandManagement;
using TORBENIX.Support;
using TORBENIX.Projects;
using System.Drawing;

namespace TORBENIX.Authoring
{
    public class FinalizeVtForm : Form
    {
        /// <summary>
        /// Set after the first run ends, whatever its outcome; it keeps the Author button off and
        /// lets the step pictures turn green.
        /// </summary>
        private bool complete;
        /// <summary>
        /// Number of dots after Working, cycling from 0 to 3; cursorTimer counts timer ticks so
        /// that the dots advance every fourth tick.
        /// </summary>
        private int cursorCount;
        private int cursorTimer;

        /// <summary>
        /// The host's command handler; it may be null, and then Back does nothing outside a run.
        /// </summary>
        public CommandManager Handler;

        private IContainer components;
        private Panel headerPanel;
        private PictureBox headerPicture;
        private Label headerLabel;
        private Panel buttonPanel;
        private Button authorButton;
        private Label infoLabel;
        private Panel contentPanel;
        private Panel step1Panel;
        private PictureBox step1Picture;
        private Label step1Label;
        private Panel step2Panel;
        private Label step2Label;
        private PictureBox step2Picture;
        private Panel separatorPanel;
        private Panel progressPanel;
        private Button backButton;
        private ProgressBar totalProgressBar;
        private ProgressBar stepProgressBar;
        private Timer progressTimer;
        private LinkLabel helpLink;
        private Panel messagePanel;
        private Label messageLabel;
        private PictureBox messagePicture;
        
        #region Constructor

        public FinalizeVtForm()
        {
            InitializeComponent();
        }

        #endregion Constructor

        private static Image GetBitMap(string resourceName)
        {
            return null;
        }

        private void FinalizeVtForm_Load(object sender, EventArgs e)
        {
            headerLabel.Text = "Finalize " + ProjectManager.Current?.Name;
            EnableBurn();
        }

        #region Private Methods

        // Step 1 prepares the recordings, step 2 authors the disc (AuthoringManager.AuthorDVD; a BD
        // project's has the Author step only, AuthorBD); Back cancels meanwhile. The message tells where the disc is, or why there is none.
        private void authorButton_Click(object sender, EventArgs e)
        {
            authorButton.Enabled = false;
            backButton.Text = "Cancel";
            AuthoringManager.Progress += OnProgress;
            AuthoringManager.OutOfDiskspace += OnOutOfDiskspace;
            messageLabel.Text = "";
            try
            {
                // BD projects get only the Author step; DVD projects run Prepare then Author, with
                // 0 as the compression size.
                if (ProjectManager.Current.DiscFromat == Project.DiscType.BD)
                    AuthoringManager.AuthorBD(ProjectManager.Current, Steps.Author);
                else
                    AuthoringManager.AuthorDVD(ProjectManager.Current, Steps.Prepare | Steps.Author, 0);
                // An out-of-space event sets the message and the call returns without throwing, so
                // that text is kept; otherwise the text reports either the cancel or the output
                // folder.
                if (messageLabel.Text.Length == 0)
                    messageLabel.Text = AuthoringManager.Cancelled ? "Cancelled." : "The disc is ready in " + AuthoringManager.OutputFolder;
            }
            catch (Exception ex)
            {
                messageLabel.Text = ex.Message;
            }
            finally
            {
                // Unsubscribing in finally keeps a thrown step from leaving this form's handlers
                // on the static events.
                AuthoringManager.Progress -= OnProgress;
                AuthoringManager.OutOfDiskspace -= OnOutOfDiskspace;
            }
            complete = true;
            // Refreshes the labels at once so the finished state shows without waiting for the
            // next tick.
            progressTimer_Tick(this, EventArgs.Empty);
            backButton.Text = "Back";
            EnableBurn();
        }

        private void OnProgress(object sender, int progress)
        {
            // The manager caps the value at 100, within the bar's default range.
            totalProgressBar.Value = progress;
        }

        private void OnOutOfDiskspace(object sender, EventArgs e)
        {
            messageLabel.Text = "There is not enough disk space for the disc in " + Projects.Settings.DVDAuthor.OutputDir + ".";
        }

        // the step running and its progress in bold and on the bar, the steps done marked; dots while working
        private void progressTimer_Tick(object sender, EventArgs e)
        {
            DVR.Function.FunctionBase function = AuthoringManager.CurrentFunction;
            bool running = AuthoringManager.AuthoringDeadLock && function != null;
            // Clamped because setting Value above the bar's Maximum of 100 throws.
            stepProgressBar.Value = function == null ? 0 : Math.Min(100, function.Progress);
            // Steps are told apart by name: CurrentFunction carries its Steps name, so any running
            // step other than Author counts as step 1.
            bool author = running && function.Name == Steps.Author.ToString();
            step1Label.Font = new Font(step1Label.Font, running && !author ? FontStyle.Bold : FontStyle.Regular);
            step2Label.Font = new Font(step2Label.Font, author ? FontStyle.Bold : FontStyle.Regular);
            // Step 1 turns green as soon as Author runs, and both pictures turn green once a
            // finished run reached 100 percent; a failed or cancelled run leaves them clear.
            step1Picture.BackColor = author || complete && totalProgressBar.Value == 100 ? Color.ForestGreen : Color.Transparent;
            step2Picture.BackColor = complete && totalProgressBar.Value == 100 ? Color.ForestGreen : Color.Transparent;
            // At 200 ms a tick the dots advance every 800 ms: ticks 4, 8, 12 and 16 give one, two,
            // three and then no dots.
            if (running && ++cursorTimer % 4 == 0)
                cursorCount = (cursorCount + 1) % 4;
            // After a run the label is cleared; before one it keeps the hint set by EnableBurn.
            infoLabel.Text = running ? "Working" + new string('.', cursorCount) : complete ? "" : infoLabel.Text;
        }

        // enable/disable the finialize button.
        // we may only do this once since it takes a while to do and once we do it we can't edit the project anymore.
        // this is why we need to do a save as before we can press this button.
        private void EnableBurn()
        {
            Project project = ProjectManager.Current;
            // Needs an open project with at least one recording that has been saved under its
            // name.
            authorButton.Enabled = !complete && project != null && project.VideoTracks.Count > 0 && ProjectManager.CheckProjectExists(project.Name);
            if (!complete)
                infoLabel.Text = authorButton.Enabled ? "The project can't be edited once it is finalized." : "Save the project under a name first.";
        }

        // while authoring: cancel; else the host's Back command
        private void backButton_Click(object sender, EventArgs e)
        {
            // During a run this click arrives through the messages pumped by the manager's wait
            // loop, and setting Cancelled makes that loop abort the step.
            if (AuthoringManager.AuthoringDeadLock)
                AuthoringManager.Cancelled = true;
            else
                Handler?.Execute("Back");
        }

        private void FinalizeVtForm_Shown(object sender, EventArgs e)
        {
            // Ticks begin once the form is visible and stop when components disposes the timer.
            progressTimer.Start();
        }

        private void helpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show(this, "Finalizing makes the disc of the project in its output folder (" + Projects.Settings.DVDAuthor.OutputDir + "):\n"
                + "1. Prepare: each recording becomes a DVD title, without its cuts.\n2. Author: the titles, their chapters and the menus become the VIDEO_TS folder.\n"
                + "Save the project under a name first; Cancel stops the step running and deletes what it made.", Text);
        }

        #endregion Private Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docked controls are laid out starting from the last one added, so step1Panel lands at
        /// the top of the content and headerPanel at the top of the form; the timer is added to
        /// components and is disposed with them.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            headerPanel = new Panel { Dock = DockStyle.Top, Height = 56, BackColor = SystemColors.Window };
            headerPicture = new PictureBox { Location = new Point(12, 8), Size = new Size(40, 40) };
            headerLabel = new Label { Location = new Point(64, 18), AutoSize = true, Font = new Font(Font.FontFamily, 12, FontStyle.Bold) };
            headerPanel.Controls.AddRange(new Control[] { headerPicture, headerLabel });
            contentPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(12) };
            step1Panel = new Panel { Dock = DockStyle.Top, Height = 32 };
            step1Picture = new PictureBox { Location = new Point(0, 6), Size = new Size(20, 20) };
            step1Label = new Label { Location = new Point(28, 8), AutoSize = true, Text = "1. Prepare the recordings" };
            step1Panel.Controls.AddRange(new Control[] { step1Picture, step1Label });
            step2Panel = new Panel { Dock = DockStyle.Top, Height = 32 };
            step2Picture = new PictureBox { Location = new Point(0, 6), Size = new Size(20, 20) };
            step2Label = new Label { Location = new Point(28, 8), AutoSize = true, Text = "2. Author the disc" };
            step2Panel.Controls.AddRange(new Control[] { step2Picture, step2Label });
            separatorPanel = new Panel { Dock = DockStyle.Top, Height = 2, BorderStyle = BorderStyle.Fixed3D };
            progressPanel = new Panel { Dock = DockStyle.Top, Height = 64 };
            stepProgressBar = new ProgressBar { Location = new Point(0, 8), Width = 440, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            totalProgressBar = new ProgressBar { Location = new Point(0, 36), Width = 440, Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            progressPanel.Controls.AddRange(new Control[] { stepProgressBar, totalProgressBar });
            messagePanel = new Panel { Dock = DockStyle.Fill };
            messagePicture = new PictureBox { Location = new Point(0, 4), Size = new Size(20, 20) };
            messageLabel = new Label { Location = new Point(28, 4), Size = new Size(412, 60), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top };
            messagePanel.Controls.AddRange(new Control[] { messagePicture, messageLabel });
            contentPanel.Controls.AddRange(new Control[] { messagePanel, progressPanel, separatorPanel, step2Panel, step1Panel });
            buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            helpLink = new LinkLabel { Location = new Point(12, 14), AutoSize = true, Text = "Help" };
            infoLabel = new Label { Location = new Point(60, 14), Size = new Size(220, 20) };
            backButton = new Button { Location = new Point(290, 9), Size = new Size(80, 26), Text = "Back" };
            authorButton = new Button { Location = new Point(378, 9), Size = new Size(80, 26), Text = "Author" };
            buttonPanel.Controls.AddRange(new Control[] { helpLink, infoLabel, backButton, authorButton });
            progressTimer = new Timer(components) { Interval = 200 };
            progressTimer.Tick += progressTimer_Tick;
            authorButton.Click += authorButton_Click;
            backButton.Click += backButton_Click;
            helpLink.LinkClicked += helpLink_LinkClicked;
            Load += FinalizeVtForm_Load;
            Shown += FinalizeVtForm_Shown;
            Text = "Finalize";
            ClientSize = new Size(470, 300);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.AddRange(new Control[] { contentPanel, buttonPanel, headerPanel });
        }
    }
}
