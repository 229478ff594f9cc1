using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DVR.Writer;
using DVR.Function;
using DVR.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.Settings;
using TORBENIX.Authoring.Languages;
using HS.Projects.Path;
using TORBENIX.TS.IO;
using TORBENIX.Projects.DiskMenus;
using DVR.Conversion;
using TORBENIX.Projects.ProjectConfiguration;
using TORBENIX.Projects.DiskConfiguration;
namespace TORBENIX.Authoring
{
    public partial class BurnForm : Form
    {
        public WriterInterfaceGeneric Interface { get; set; }
        string _mpegFilename;
        public string Filename
        {
            get { return _mpegFilename; }
            set { _mpegFilename = value; }
        }
        private const int _MAX_PROGRESS = 301;
        MediaInfo mi;
        public MediaInfo Mediainfo
        {
            get { return mi; }
            set
            {
                mi = value;
                InfoMediaInfo(mi);
            }
        }
        bool mBurnMode, Finished;
        int mTimeLeft;

        public BurnForm()
        {
            InitializeComponent();
            try
            {
                writeProgress.Value = 0;
            }
            catch { }
        }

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
        void RetrieveMediainfo()
        {
            ProjectManager man = ProjectManager.CurrentProject;
            DiskConfig config = new DiskConfig(man);

            // Asks the disk configuration for the bitrate that best fills the whole disc before
            // the media info is built from it.
            config.BestFitBitrateForFullDisk = true;
            this.mi = new MediaInfo(man.Name, man.GlobalVideoBitrate,man.Mpeg2Coder == Mpeg2Coders.Both,
                config,man);
        }
        private void InfoMediaInfo()
        {
            InfoMediaInfo(mi);
        }
        void InfoMediaInfo(MediaInfo info)
        {
            if (info == null)
            {
                // Re-enters through the parameterless overload, which reads the mi field again on
                // the UI thread.
                if (InvokeRequired) this.Invoke(new Action(InfoMediaInfo));
                else
                {
                    string p;
                    // The audio tag depends only on whether the current project has menus: "Mp2"
                    // with menus, "Ac3" without.
                    if (UiManager.CurrentProjectMenu.MenuList.Count > 0)
                        p = "Mp2";
                    else
                        p = "Ac3";
                    this.Text = "Error info media";
                    label1.Text = "Unable to calulate msupported bitrate for " + p + " disk.Please remove video/menu tracks.";
                }
            }
            else
            {
                string p;
                if (UiManager.CurrentProjectMenu.MenuList.Count > 0)
                    p = "Mp2";
                else
                {
                    p = "Ac3";
                }
                string suggestedBitrate = info.OptimalBitrate.ToString();
                // An optimal bitrate at or above the supported maximum is shown as "Auto" rather
                // than as a number.
                if (info.OptimalBitrate >= BitrateCalulater.MaxSupportedBitrate)
                {
                    suggestedBitrate = "Auto";
                }
                else
                    suggestedBitrate += " Kbps";
                label1.Text = "Mediainfo: " + LocalizedStrings3.EstimatedSize + " " +
                                BitrateCalulater.CalcVideoSizeLeft(info.OptimalBitrate, info.EstimatedTime).
                                ToString() + "MByte/" + LocalizedStrings3.MediaTime + ":" + info.EstimatedTime.ToShortTimeString() + "(" + p + ")";
                // This appends to label2 instead of replacing it, so each refresh adds another
                // bitrate suffix.
                label2.Text += " (Bitrate: " + suggestedBitrate +
                                ",Min:" + info.MinimumVideoBitrate.ToString() + ",Max:" + info.MaximumVideoBitrate.ToString() + ")";
            }

        }
        void ShowBitrateIssue()
        {
            string curDetails = "Suggested bitrate:" + this.mi.OptimalBitrate;
            MessageBox.Show("Authoring Wizard will do the best to fit all the data into the selected disc type.\n" +
                "But the selection tracks requires " + mi.EstimatedSizeLeft + "mb of video.\n" +
                "If you want the disc not to pop up this error message again then:\n" +
                "Reduce video bitrate for project to match the following guidelines:" + curDetails +
                "Or increase disk size to fit your video into the disc\n\n" +
                "Do you want to disable the following tracks(Yes) or cancel and adjust(No)?",
                LocalizedStrings3.Error + " - " + Path.GetFileNameWithoutExtension(ProjectManager.CurrentProject.Name), MessageBoxButtons.YesNo);
        }
        #endregion

        #region BUTTON_HANDLER
        void SetButtonsEnabled(bool flag)
        {
            btnCancel.Enabled = btnPreview.Enabled = (flag);
            btnNext.Text = flag ? LocalizedStrings3.ButtonNext : LocalizedStrings3.ButtonCancel;
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            UiManager.SetMenuVisibility();
            // The mode passed is the opposite of the current drive selection, which toggles
            // between disc writing and ISO saving.
            SetWriteMode(!IsWriteToDriveSelected);
            btnStart.Text = LocalizedStrings3.ButtonStart;
            SetButtonsEnabled(true);
            RetrieveMediainfo();
            InfoMediaInfo();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Both buttons are disabled first so a second click cannot start a second burn.
            btnNext.Enabled=btnStart.Enabled=false;
            StartBurning();
        }
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (UiManager.CurrentProjectMenu.MenuList.Count <= 0)
            { MessageBox.Show(LocalizedStrings3.TextUnableToStartBurnProcess, LocalizedStrings3.Error); btnPreview.Enabled = true; return; }
        }
        private void SetWriteMode(bool flag)
        {
            string top = LocalizedStrings3.GWriteToDisk, down = LocalizedStrings3.OpWriteToDisk;
            // mBurnMode is true for writing to disc and false for saving an ISO only. It is set
            // before the buttons are updated so they read the new mode.
            mBurnMode = true;
            if (!flag)
            {
                top = LocalizedStrings3.GSaveToIso; down = LocalizedStrings3.OpSaveIsoOnly;
                mBurnMode = (false);
            }
            UpdatingBurnModeButtons();
            panelWriter1.Text = top;
            panelWriter2.Text = down;
        }
        #endregion
        #region BURNING_PROCESS
        void SetProgressInfo(int written, int totalLength, int msElapsed)
        {
            // Writer callbacks may come from a worker thread, so the call is marshalled back onto
            // the UI thread before any control is touched.
            if (InvokeRequired) Invoke(new Action<int, int, int>(SetProgressInfo), written, totalLength, msElapsed);
            else
            {
                // Returning early on a non-positive elapsed time or total length keeps the
                // division below and the speed division from dividing by zero.
                if (msElapsed <= 0 || totalLength <= 0) { writeProgress.Value = 0; return; }
                // Progress is scaled to 0..301, so the bar's maximum must stay equal to
                // _MAX_PROGRESS. For example, 150 of 300 units written gives 150 * 301 / 300 =
                // 150. The product written * 301 overflows int once written passes about 7.1
                // million.
                int progress = written * _MAX_PROGRESS / totalLength;
                // This runs once, on the first report at or past full scale. It marks the job
                // finished, shows zero seconds left and disposes the writer interface. Later
                // reports skip it because Finished stays set.
                if ((progress == _MAX_PROGRESS || progress> _MAX_PROGRESS) && !Finished)
                {
                    lblRemainingTime.Text= LocalizedStrings3.Left + " " + 0 + " " + LocalizedStrings3.Sec;
                    Finished = true;
                    if(Interface!=null)Interface.Dispose();
                    // Setting msElapsed to -1 skips the speed and time-left block below, so the
                    // zero-seconds label set here is not overwritten.
                    msElapsed = -1;
                }
                if (written <= 0)
                    progress = 0;

                writeProgress.Value = progress;
                if (msElapsed > 0)
                {
                    // Integer division gives units per millisecond. A slow start rounds to 0,
                    // which goes to the "calculating" branch instead of dividing by zero.
                    int avgWriteSpeed = written / msElapsed;

                    if (avgWriteSpeed <= 0)
                    {
                        lblRemainingTime.Text = LocalizedStrings3.CalculatingTime;
                        mTimeLeft = 0;
                    }
                    else
                    {
                        // This gives seconds only if the speed unit makes it so. For example, 1000
                        // units left at 2 per ms gives 500, which shows in the minutes branch as
                        // 500 / 60 = 8.
                        int timeLeft = (totalLength - written) / avgWriteSpeed;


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
        #endregion
        #region HANDLER_STUFF
        private void BurnForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The menu is restored only when the close actually goes ahead.
            if (e.Cancel == false)
                UiManager.RestoreMenu();
        }
        private void ProgramFormLoad(object sender, EventArgs e)
        {
            LoadCommonCommands(sender);

            LoadingBurning(sender);
            PopulateWriterComboBox();
            MSG_Handler_FormLoad(sender, e);
            // Runs last, so the localized texts overwrite any captions set by the earlier load
            // steps.
            ChangeLanguage();
        }
        #endregion
        #region TITLE_FREEDB

        private void cbxDiskType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RetrieveMediainfo();
            InfoMediaInfo();
        }

        #endregion

        #region MSG_HANDLER
        /// <summary>
        /// Every window message goes to MSG_Handler_WndProc. base.WndProc is not called here, so
        /// default processing happens only if that handler does it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            MSG_Handler_WndProc(ref m);
        }

        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;
            btnCancel.Text = "Wait until burning is canceled";
            if (Interface != null)
                Interface.Cancel();
        }

        private void btnShowReport_Click(object sender, EventArgs e)
        {
            try
            {
                // Looks for the ".CF~1" report first and falls back to ".INI". The message appears
                // only when neither file exists.
                string reportPath=Path.Combine(ProjectManager.CurrentProject.BaseFolder + "\\DiskImage", ProjectManager.CurrentProject.Name + ".CF~1");
                if (!File.Exists(reportPath))
                {
                    reportPath = Path.Combine(ProjectManager.CurrentProject.BaseFolder + "\\DiskImage", ProjectManager.CurrentProject.Name + ".INI");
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
                MessageBox.Show("Failed to show report file:" + ex.ToString());
            }
        }
        #endregion

    }
}
