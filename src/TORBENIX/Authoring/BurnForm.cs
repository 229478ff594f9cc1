/*
 * A dialog that authors the current project and then either writes it to a disc or saves it as an
 * ISO image, through a writer picked from a combo box. On load it fills the disc-type and writer
 * lists, takes the mode from the project's WriteImage flag and subscribes to
 * AuthoringManager.Progress for as long as the form is open. Start recalculates MediaInfo for the
 * chosen disc size and shows the size, time and bitrate range. Next runs StartBurning, whose
 * progress events are scaled onto the bar and turned into a remaining-time estimate. The burning
 * stopwatch is non-null only during a run, and that alone gates both progress updates and closing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DVR.Function;
using DVR.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.Settings;
using TORBENIX.Authoring.Languages;
using TORBENIX.Projects.DiskMenus;
using DVR.Conversion;
using TORBENIX.Projects.ProjectConfiguration;
using TORBENIX.Projects.DiskConfiguration;
using TORBENIX.Gui;
namespace TORBENIX.Authoring
{
    public partial class BurnForm : Form
    {
        /// <summary>
        /// The writer selected in cbxWriter, which its SelectedIndexChanged handler assigns. It
        /// stays null when no writer passed Setup, and StartBurning reports that case as an error.
        /// </summary>
        public WriterInterfaceGeneric Interface { get; set; }
        string _mpegFilename;
        public string Filename
        {
            get { return _mpegFilename; }
            set { _mpegFilename = value; }
        }
        /// <summary>
        /// Full scale of the bar. The first update that reaches it marks the run Finished and
        /// disposes the writer.
        /// </summary>
        private const int _MAX_PROGRESS = 301;
        MediaInfo mi;
        public MediaInfo Mediainfo
        {
            get { return mi; }
            // Assigning also refreshes the labels at once; a null value shows the error text
            // instead of the figures.
            set
            {
                mi = value;
                InfoMediaInfo(mi);
            }
        }
        /// <summary>
        /// mBurnMode is true for writing to disc and false for saving an ISO only. Finished makes
        /// the completion step in SetProgressInfo run once per run, and StartBurning clears it.
        /// </summary>
        bool mBurnMode, Finished;
        /// <summary>
        /// Last remaining-time estimate in seconds; it is 0 while the speed is still unknown.
        /// </summary>
        int mTimeLeft;

        public BurnForm()
        {
            InitializeComponent();
            // Any exception from resetting the bar is swallowed.
            try
            {
                writeProgress.Value = 0;
            }
            catch { }
        }

        /// <summary>
        /// SetWriteMode comes last because it overwrites both panel captions with the texts for the
        /// current mode and syncs the option buttons.
        /// </summary>
        void ChangeLanguage()
        {
            this.Text = LocalizedStrings3.BurnFormTitle;
            btnShowReport.Text = LocalizedStrings3.ShowBCReport;
            label1.Text = LocalizedStrings3.ActionLabel;
            label2.Text = LocalizedStrings3.GroupTitle;
            panelWriter1.Text = LocalizedStrings3.GWriteToDisk;
            panelWriter2.Text = LocalizedStrings3.GSaveToIso;
            opWriter1.Text = LocalizedStrings3.OpWriteToDisk;
            opWriter2.Text = LocalizedStrings3.OpSaveIsoOnly;
            SetWriteMode(mBurnMode);
        }

        #region MEDIAINFO
        /// <summary>
        /// Builds a fresh MediaInfo with DiskConfig set to fit the bitrate to the whole disc. It
        /// assigns the field rather than the property, so the labels only change when InfoMediaInfo
        /// runs, as both callers do right after.
        /// </summary>
        void RetrieveMediainfo()
        {
            Project project = ProjectManager.Current;
            DiskConfig config = new DiskConfig(project);

            config.BestFitBitrateForFullDisk = true;
            this.mi = new MediaInfo(project.Name, project.GlobalVideoBitrate,project.Mpeg2Coder == Mpeg2Coders.Both,
                config,project);
        }
        /// <summary>
        /// Parameterless form that reads the field; it is also the Action target that Invoke uses
        /// below.
        /// </summary>
        private void InfoMediaInfo()
        {
            InfoMediaInfo(mi);
        }
        void InfoMediaInfo(MediaInfo info)
        {
            if (info == null)
            {
                // Off the UI thread, a null is re-dispatched through the field overload. That call
                // shows the figures if mi has been filled since, or comes back here on the UI
                // thread.
                if (InvokeRequired) this.Invoke(new Action(InfoMediaInfo));
                else
                {
                    string audio;
                    // The audio tag is Mp2 when the project has menu pages and Ac3 otherwise; it
                    // only appears in the text.
                    if (UiManager.CurrentProjectMenu.MenuList.Count > 0)
                        audio = "Mp2";
                    else
                        audio = "Ac3";
                    this.Text = "Error info media";
                    label1.Text = "Unable to calulate msupported bitrate for " + audio + " disk.Please remove video/menu tracks.";
                }
            }
            else
            {
                string audio;
                if (UiManager.CurrentProjectMenu.MenuList.Count > 0)
                    audio = "Mp2";
                else
                {
                    audio = "Ac3";
                }
                string suggestedBitrate = info.OptimalBitrate.ToString();
                // At or above the calculator's supported maximum the bitrate reads "Auto". Below
                // it, for example, 6000 reads "6000 Kbps".
                if (info.OptimalBitrate >= BitrateCalculator.MaxSupportedBitrate)
                {
                    suggestedBitrate = "Auto";
                }
                else
                    suggestedBitrate += " Kbps";
                // The size is derived from the optimal bitrate and the estimated time, so both
                // labels show the same MediaInfo.
                label1.Text = "Mediainfo: " + LocalizedStrings3.EstimatedSize + " " +
                                BitrateCalculator.CalcVideoSizeLeft(info.OptimalBitrate, info.EstimatedTime).
                                ToString() + "MByte/" + LocalizedStrings3.MediaTime + ":" + info.EstimatedTime.ToShortTimeString() + "(" + audio + ")";
                // label2 is made anew from its title, so a refresh shows one bitrate suffix.
                label2.Text = LocalizedStrings3.GroupTitle + " (Bitrate: " + suggestedBitrate +
                                ",Min:" + info.MinimumVideoBitrate.ToString() + ",Max:" + info.MaximumVideoBitrate.ToString() + ")";
            }

        }
        /// <summary>
        /// Yes/No box that explains the fit problem using mi's suggested bitrate and needed size.
        /// mi must already be retrieved. Yes means disable tracks; No means cancel and adjust.
        /// </summary>
        DialogResult ShowBitrateIssue()
        {
            string curDetails = "Suggested bitrate:" + this.mi.OptimalBitrate;
            return MessageBox.Show("Authoring Wizard will do the best to fit all the data into the selected disc type.\n" +
                "But the selection tracks requires " + mi.EstimatedSizeLeft + "mb of video.\n" +
                "If you want the disc not to pop up this error message again then:\n" +
                "Reduce video bitrate for project to match the following guidelines:" + curDetails +
                "Or increase disk size to fit your video into the disc\n\n" +
                "Do you want to disable the following tracks(Yes) or cancel and adjust(No)?",
                LocalizedStrings3.Error + " - " + Path.GetFileNameWithoutExtension(ProjectManager.Current.Name), MessageBoxButtons.YesNo);
        }
        #endregion

        #region BUTTON_HANDLER
        /// <summary>
        /// true enables Cancel and Preview and captions Next as "next"; false disables them and
        /// captions it as "cancel".
        /// </summary>
        void SetButtonsEnabled(bool flag)
        {
            btnCancel.Enabled = btnPreview.Enabled = flag;
            btnNext.Text = flag ? LocalizedStrings3.ButtonNext : LocalizedStrings3.ButtonCancel;
        }

        /// <summary>
        /// Prepares the dialog for a run: it applies the selected mode, enables Preview and Cancel,
        /// and shows fresh media figures.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            UiManager.SetMenuVisibility();
            // The mode passed is the one selected: disc writing or ISO saving.
            SetWriteMode(IsWriteToDriveSelected);
            btnStart.Text = LocalizedStrings3.ButtonStart;
            SetButtonsEnabled(true);
            RetrieveMediainfo();
            InfoMediaInfo();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Both buttons stay disabled so a second run cannot start; StartBurning's finally
            // enables them again.
            btnNext.Enabled=btnStart.Enabled=false;
            StartBurning();
        }
        private void btnPreview_Click(object sender, EventArgs e)
        {
            // Without menu pages there is nothing to preview, so it shows an error and returns.
            if (UiManager.CurrentProjectMenu.MenuList.Count <= 0)
            { MessageBox.Show(LocalizedStrings3.TextUnableToStartBurnProcess, LocalizedStrings3.Error); btnPreview.Enabled = true; return; }
            // the first page rendered, else the first drawn as the disc shows it
            DiskMenu menu = UiManager.CurrentProjectMenu;
            // Takes the first page whose VideoFile, mapped through VideoManager.Native, exists on
            // disk; a null VideoFile is mapped as "".
            string file = menu.MenuList.Select(page => VideoManager.Native(page.VideoFile ?? "")).FirstOrDefault(File.Exists);
            // Otherwise page 0 is rendered and saved as a PNG in the temp folder, named after the
            // menu key; the bitmap is disposed once saved.
            if (file == null)
                using (System.Drawing.Bitmap picture = ScriptHelperDVD.Picture(menu, 0))
                    picture.Save(file = Path.Combine(Path.GetTempPath(), menu.Key + ".png"));
            // The preview opens non-modally, owned by this form; the 16:9 flag selects the wider
            // window.
            new PreviewMenu(file, menu.AspectRatio == TORBENIX.Basics.AspectRatio.Ar16x9).Show(this);
        }

        // writing to a disc is selected, not saving an ISO image
        bool IsWriteToDriveSelected => opWriter1.Checked;

        // the options show the mode
        void UpdatingBurnModeButtons()
        {
            opWriter1.Checked = mBurnMode;
            opWriter2.Checked = !mBurnMode;
        }
        /// <summary>
        /// true selects disc writing and false ISO saving. It stores the mode in mBurnMode, checks
        /// the matching option and sets both panel captions.
        /// </summary>
        private void SetWriteMode(bool flag)
        {
            string top = LocalizedStrings3.GWriteToDisk, down = LocalizedStrings3.OpWriteToDisk;
            mBurnMode = true;
            if (!flag)
            {
                top = LocalizedStrings3.GSaveToIso; down = LocalizedStrings3.OpSaveIsoOnly;
                mBurnMode = false;
            }
            UpdatingBurnModeButtons();
            panelWriter1.Text = top;
            panelWriter2.Text = down;
        }
        #endregion
        #region BURNING_PROCESS
        /// <summary>
        /// Marshals itself onto the UI thread, so the writer can report progress from any thread.
        /// </summary>
        void SetProgressInfo(int written, int totalLength, int msElapsed)
        {
            if (InvokeRequired) Invoke(new Action<int, int, int>(SetProgressInfo), written, totalLength, msElapsed);
            else
            {
                // A non-positive elapsed time or total empties the bar and returns before any
                // division.
                if (msElapsed <= 0 || totalLength <= 0) { writeProgress.Value = 0; return; }
                // Progress is scaled to 0..301, so the bar's maximum must stay equal to
                // _MAX_PROGRESS. For example, 150 of 300 units written gives 150 * 301 / 300 =
                // 150. The product is taken in long, and a count past the total shows full scale.
                int progress = (int)Math.Min((long)written * _MAX_PROGRESS / totalLength, _MAX_PROGRESS);
                // On first reaching full scale it shows 0 seconds left, disposes the writer and
                // sets msElapsed to -1. That skips the estimate below, so the "0 sec" text stays.
                if ((progress == _MAX_PROGRESS || progress> _MAX_PROGRESS) && !Finished)
                {
                    lblRemainingTime.Text= LocalizedStrings3.Left + " " + 0 + " " + LocalizedStrings3.Sec;
                    Finished = true;
                    if(Interface!=null)Interface.Dispose();
                    msElapsed = -1;
                }
                // A non-positive written count shows an empty bar even when the ratio is larger.
                if (written <= 0)
                    progress = 0;

                writeProgress.Value = progress;
                if (msElapsed > 0)
                {
                    // Units per second. A slow start rounds to 0, which goes to the "calculating"
                    // branch instead of dividing by zero.
                    int avgWriteSpeed = (int)(written * 1000L / msElapsed);

                    if (avgWriteSpeed <= 0)
                    {
                        lblRemainingTime.Text = LocalizedStrings3.CalculatingTime;
                        mTimeLeft = 0;
                    }
                    else
                    {
                        // Seconds: for example, 1000 units left at 2 per second gives 500, which
                        // shows in the minutes branch as 500 / 60 = 8.
                        int timeLeft = (totalLength - written) / avgWriteSpeed;


                        // For example, 7200 s shows 2 hours, 90 s shows 1 min, 30 s shows 30 sec
                        // and 0 clears the label. Exactly 3600 s falls to the minutes branch as
                        // 60.
                        if (timeLeft > 3600)
                            lblRemainingTime.Text = LocalizedStrings3.TimeLeft + timeLeft / 3600 + LocalizedStrings3.Hours;
                        else if (timeLeft > 60)
                            lblRemainingTime.Text = LocalizedStrings3.TimeLeft + timeLeft / 60 + LocalizedStrings3.Min;
                        else if (timeLeft > 0)
                            lblRemainingTime.Text = LocalizedStrings3.TimeLeft + timeLeft + LocalizedStrings3.Sec;
                        else
                            lblRemainingTime.Text = "";

                        mTimeLeft = timeLeft;
                    }
                }
            }
        }

        /// <summary>
        /// Non-null only while StartBurning runs.
        /// </summary>
        Stopwatch burning;

        // Authors the project's disc and writes it (Write) or saves its image beside it (Image)
        // through the chosen writer; the outcome, or why it failed, shows below the progress.
        void StartBurning()
        {
            // The option buttons decide the final step: Write burns a disc, Image only saves the
            // ISO.
            Steps step = IsWriteToDriveSelected ? Steps.Write : Steps.Image;
            // Cleared so this run's completion is handled again.
            Finished = false;
            btnCancel.Enabled = true;
            // The writer is handed to AuthoringManager before authoring starts.
            AuthoringManager.Writer = Interface;
            // Started before the null check, so progress events during the run are accepted and
            // the finally always has something to clear.
            burning = Stopwatch.StartNew();
            try
            {
                if (Interface == null)
                    throw new InvalidOperationException("No disc writer found.");
                // Authoring and the chosen step run in one call, and the outcome is read from
                // AuthoringManager afterwards.
                AuthoringManager.AuthorDVD(ProjectManager.Current, Steps.Author | step, 0);
                // Cancellation wins first. Otherwise the run counts as failed unless the last
                // function is named after the step and reached 100.
                FunctionBase done = AuthoringManager.CurrentFunction;
                lblRemainingTime.Text = AuthoringManager.Cancelled ? "The burning is cancelled."
                    : done?.Name != step.ToString() || done.Progress < 100 ? "The disc could not be made."
                    : step == Steps.Write ? "The disc is written." : "The image is saved as " + AuthoringManager.OutputFolder + ".iso.";
            }
            catch (Exception e)
            {
                // Any failure, including a missing writer, ends up as a message in the time label.
                lblRemainingTime.Text = LocalizedStrings3.Error + ": " + e.Message;
            }
            finally
            {
                // Clearing it lets the form close and makes later progress events be ignored.
                burning = null;
                btnNext.Enabled = btnStart.Enabled = true;
                // Restores the caption that btnCancel_Click replaced with the wait text.
                btnCancel.Text = LocalizedStrings3.ButtonCancel;
            }
        }

        // the run's progress (the writer's within it) in hundredths of a percent
        void OnAuthoringProgress(object sender, int progress)
        {
            // For example, 50 becomes 5000 of 10000, which the bar shows as 5000 * 301 / 10000 =
            // 150.
            if (burning != null)
                SetProgressInfo(progress * 100, 100 * 100, (int)burning.ElapsedMilliseconds);
        }
        #endregion
        #region HANDLER_STUFF
        private void BurnForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A running burn keeps the dialog open (Cancel stops it). The menu is restored only
            // when the close actually goes ahead.
            e.Cancel = e.Cancel || burning != null;
            if (e.Cancel == false)
                UiManager.RestoreMenu();
        }
        /// <summary>
        /// LoadingBurning sets mBurnMode from the project before ChangeLanguage applies it through
        /// SetWriteMode, so their order matters.
        /// </summary>
        private void ProgramFormLoad(object sender, EventArgs e)
        {
            LoadCommonCommands(sender);

            LoadingBurning(sender);
            PopulateWriterComboBox();
            MSG_Handler_FormLoad(sender, e);
            ChangeLanguage();
        }

        // Cancel and Preview wait for Start
        void LoadCommonCommands(object sender)
        {
            btnCancel.Enabled = btnPreview.Enabled = false;
        }

        // the disc types with the project's, and its mode: an image only when it says so
        void LoadingBurning(object sender)
        {
            cbxDiskType.Items.AddRange(new object[] { "DVD-5 (4.7 GB)", "DVD-9 (8.5 GB)" });
            // Index 1 is chosen only when the project's size equals the DVD-9 capacity; any other
            // size shows DVD-5.
            cbxDiskType.SelectedIndex = ProjectManager.Current.TotalSize == DiskConfig.Capacity(DiskTypes.Dvd9) ? 1 : 0;
            // The mode is disc writing unless the project asks for an image.
            mBurnMode = !ProjectManager.Current.WriteImage;
        }

        /// <summary>The writers the dialog offers, one line each; one whose Setup fails is left out.</summary>
        static readonly Func<WriterInterfaceGeneric>[] Writers =
        {
            () => new WriterInterfaceImgBurn(),
            () => new Writer.Writer(),
        };

        // the writers found; the one chosen is Interface
        void PopulateWriterComboBox()
        {
            // Each factory creates a new writer, and only writers whose Setup returns true are
            // listed.
            foreach (Func<WriterInterfaceGeneric> create in Writers)
            {
                WriterInterfaceGeneric writer = create();
                if (writer.Setup())
                    cbxWriter.Items.Add(writer);
            }
            // The handler is attached before index 0 is selected, so the first writer becomes
            // Interface; with no writers, Interface stays null.
            cbxWriter.SelectedIndexChanged += (s, e) => Interface = (WriterInterfaceGeneric)cbxWriter.SelectedItem;
            if (cbxWriter.Items.Count > 0)
                cbxWriter.SelectedIndex = 0;
        }
        #endregion
        #region TITLE_FREEDB

        private void cbxDiskType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item index is cast to DiskTypes, so the list order must match the enum's values.
            ProjectManager.Current.TotalSize = DiskConfig.Capacity((DiskTypes)cbxDiskType.SelectedIndex);
            RetrieveMediainfo();
            InfoMediaInfo();
        }

        #endregion

        #region MSG_HANDLER
        /// <summary>
        /// Every message goes through the helper, which hands it to the base form unchanged.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            MSG_Handler_WndProc(ref m);
        }

        void MSG_Handler_WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        // the run's progress reaches SetProgressInfo while the dialog is open
        void MSG_Handler_FormLoad(object sender, EventArgs e)
        {
            // Detached on FormClosed, so a closed dialog no longer receives progress events.
            AuthoringManager.Progress += OnAuthoringProgress;
            FormClosed += (s, a) => AuthoringManager.Progress -= OnAuthoringProgress;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The button is disabled until StartBurning's finally restores it; the writer is asked
            // to stop if one is chosen.
            btnCancel.Enabled = false;
            btnCancel.Text = "Wait until burning is canceled";
            if (Interface != null)
                Interface.Cancel();
        }

        private void btnShowReport_Click(object sender, EventArgs e)
        {
            try
            {
                // Looks in BaseFolder\DiskImage for Name.CF~1 first, then Name.INI, and shows a
                // message when neither exists.
                string reportPath=Path.Combine(ProjectManager.Current.BaseFolder + "\\DiskImage", ProjectManager.Current.Name + ".CF~1");
                if (!File.Exists(reportPath))
                {
                    reportPath = Path.Combine(ProjectManager.Current.BaseFolder + "\\DiskImage", ProjectManager.Current.Name + ".INI");
                    if (!File.Exists(reportPath))
                    {
                        MessageBox.Show("No Compatibility report file found.");
                    }
                }
                if (File.Exists(reportPath))
                {
                    UiManager.ShowCompatibilityReport(reportPath);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad project path, is shown with its full exception
                // text.
                MessageBox.Show("Failed to show report file:" + ex.ToString());
            }
        }
        #endregion

    }
}
