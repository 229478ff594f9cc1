/*
 * Tests run the burn dialog from start to finish. Each test prepares a project, opens BurnForm,
 * clicks its Start and Next buttons, then checks the status label, the progress values and the
 * files left on disk. The constructor points the output directory at the test's folder and points
 * TORBENIX_DRIVE at a per-test "drive" folder. SetDrive seeds key=value lines into that folder's
 * state.txt before a run, and State reads back what a run appended there. Dispose closes any
 * leftover windows and restores both the directory and the variable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DVR.Function;
using TORBENIX.Authoring;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Projects.Settings;
using TORBENIX.Tests.Projects;
using Xunit;

namespace TORBENIX.Tests.Authoring
{
    /// <summary>TORBENIX_DRIVE is process-wide: the burn dialog's tests run alone.</summary>
    [CollectionDefinition("Burning", DisableParallelization = true)]
    public class BurningCollection { }

    /// <summary>The burn dialog (BurnForm) with ImgBurn (stubs/ImgBurn) on a stand-in drive of each test's own.</summary>
    [Collection("Burning")]
    public class BurnFormTests : ProjectsTestBase
    {
        /// <summary>
        /// Saved when the instance is built so that Dispose can put the process-wide output
        /// directory back for the tests that follow.
        /// </summary>
        private readonly string savedOutput = DVDAuthor.OutputDir;
        private readonly string drive;

        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets fresh paths under its own
        /// Folder.
        /// </summary>
        public BurnFormTests()
        {
            DVDAuthor.OutputDir = Path.Combine(Folder, "Output");
            drive = Path.Combine(Folder, "drive");
            Environment.SetEnvironmentVariable("TORBENIX_DRIVE", drive);
        }

        public override void Dispose()
        {
            // ToArray takes a copy first because disposing a form removes it from
            // Application.OpenForms, and changing a collection while enumerating it throws. This
            // closes the report and preview windows that the tests open outside any using block.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
            Environment.SetEnvironmentVariable("TORBENIX_DRIVE", null);
            DVDAuthor.OutputDir = savedOutput;
            base.Dispose();
        }

        /// <summary>
        /// Creates the folder on first use and appends rather than overwrites, so several keys can
        /// be seeded; State returns the latest line for a key.
        /// </summary>
        private void SetDrive(string key, string value)
        {
            Directory.CreateDirectory(drive);
            File.AppendAllText(Path.Combine(drive, "state.txt"), key + "=" + value + "\n");
        }

        /// <summary>
        /// Takes the last line beginning with the key plus "="; after "Finalized=0" and then
        /// "Finalized=1" it returns "1". The "=" keeps "Write" from matching "WriteSpeed=1". Last
        /// throws when no line matches.
        /// </summary>
        private string State(string key) => File.ReadAllLines(Path.Combine(drive, "state.txt")).Last(line => line.StartsWith(key + "=")).Substring(key.Length + 1);

        /// <summary>The open project of two prepared recordings (the finalize wizard's first step).</summary>
        private Project Prepared()
        {
            // Runs only the Prepare step, so the dialog has authored output to burn.
            Project project = AuthoringTests.TwoRecordings(Name, Folder);
            AuthoringManager.AuthorDVD(project, Steps.Prepare, 0);
            return project;
        }

        /// <summary>
        /// Show raises Load non-modally, and DoEvents pumps the pending messages so the dialog's
        /// initial state is in place before the controls are read.
        /// </summary>
        private static BurnForm Dialog()
        {
            BurnForm form = new BurnForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Searches the whole control tree by Name; Single throws if the name is missing or
        /// repeated, and the cast throws if the control has another type.
        /// </summary>
        private static T Get<T>(Control form, string name) where T : Control => (T)AuthoringTests.All(form).Single(control => control.Name == name);

        private static void Click(Form form, string button) => Get<Button>(form, button).PerformClick();

        /// <summary>Next, the handler seeing the run's progress.</summary>
        private static void Next(Form form, AuthoringManager.ProgressHandler handler)
        {
            // Progress is a static event, so the finally block unsubscribes even if the click
            // throws; otherwise the handler would keep firing in later tests. The callers read the
            // finished state as soon as this returns.
            AuthoringManager.Progress += handler;
            try
            {
                Click(form, "btnNext");
            }
            finally
            {
                AuthoringManager.Progress -= handler;
            }
        }

        [Fact]
        public void TheDiscIsWrittenToTheDriveThenTheIsoAloneIsSavedWithProgressTimeLeftAndReport()
        {
            Project project = Prepared();
            SetDrive("WriteSpeed", "1");
            // Records the time-left text at every progress event of the write.
            List<string> shown = new List<string>();
            using (BurnForm form = Dialog())
            {
                Label left = Get<Label>(form, "lblRemainingTime");
                // The default writer entry is preselected when the dialog opens.
                Assert.Equal("ImgBurn: TORBENIX Stand-in Writer", Get<ComboBox>(form, "cbxWriter").Text);
                Click(form, "btnStart");
                AuthoringManager.ProgressHandler seen = (sender, percent) => shown.Add(left.Text);
                Next(form, seen);
                Assert.Equal("The disc is written.", left.Text);
                Assert.Equal(301, Get<ProgressBar>(form, "writeProgress").Value);
                // a burn of seconds: its time left counts seconds
                Assert.Contains(shown, text => text.StartsWith("Time left: "));
                // Every time-left reading shows seconds only, such as "Time left: 12s".
                Assert.All(shown.Where(text => text.StartsWith("Time left: ")), text => Assert.Matches(@"^Time left: \d+s$", text));
                Assert.Equal("1", State("Finalized"));
                // The drive received an image larger than 1 << 20 = 1048576 bytes, while the
                // output folder holds no .iso after a burn.
                Assert.True(new FileInfo(Path.Combine(drive, "disc.iso")).Length > 1 << 20);
                Assert.Empty(Directory.GetFiles(DVDAuthor.OutputDir, "*.iso"));

                Click(form, "btnShowReport");
                // The report window is found among the open forms by its title prefix, and exactly
                // one must match.
                Form report = Application.OpenForms.Cast<Form>().Single(open => open.Text.StartsWith("Compatibility report"));
                Assert.Contains("Result=Done", report.Controls[0].Text);
                Assert.Contains("Medium=DVD+RW", report.Controls[0].Text);

                // The second option saves the image instead of burning it, and the option stays
                // checked after the run.
                Get<RadioButton>(form, "opWriter2").Checked = true;
                Click(form, "btnStart");
                Click(form, "btnNext");
                // The expected file is the output directory plus the project's ValidName plus
                // ".iso".
                string iso = Path.Combine(DVDAuthor.OutputDir, project.ValidName) + ".iso";
                Assert.Equal("The image is saved as " + iso + ".", left.Text);
                Assert.True(Get<RadioButton>(form, "opWriter2").Checked);
                // The saved image has the same length as the one written to the drive.
                Assert.Equal(new FileInfo(Path.Combine(drive, "disc.iso")).Length, new FileInfo(iso).Length);
            }
        }

        [Fact]
        public void TheNativeWriterWritesTheDiscWithItsProgressThenSavesTheIso()
        {
            Project project = Prepared();
            // a slow medium: the write spans several progress pulses
            SetDrive("Medium", "CdRW");
            List<int> writing = new List<int>();
            using (BurnForm form = Dialog())
            {
                ComboBox writers = Get<ComboBox>(form, "cbxWriter");
                // Picks the single Writer.Writer entry in place of the default writer.
                writers.SelectedItem = writers.Items.OfType<global::Writer.Writer>().Single();
                Assert.Equal("Writer: TORBENIX Stand-in Writer", writers.Text);
                Click(form, "btnStart");
                // Records the Write step's own Progress and -1 for events from any other step. The
                // later Contains needs at least one value strictly between 0 and 100, meaning the
                // write reported progress while it was still running.
                AuthoringManager.ProgressHandler seen = (sender, percent) => writing.Add(((FunctionBase)sender).Name == "Write" ? ((FunctionBase)sender).Progress : -1);
                Next(form, seen);
                Label left = Get<Label>(form, "lblRemainingTime");
                Assert.Equal("The disc is written.", left.Text);
                Assert.Contains(writing, percent => percent > 0 && percent < 100);
                Assert.Equal("1", State("Finalized"));

                Get<RadioButton>(form, "opWriter2").Checked = true;
                Click(form, "btnStart");
                Click(form, "btnNext");
                string iso = Path.Combine(DVDAuthor.OutputDir, project.ValidName) + ".iso";
                Assert.Equal("The image is saved as " + iso + ".", left.Text);
                Assert.Equal(new FileInfo(Path.Combine(drive, "disc.iso")).Length, new FileInfo(iso).Length);
            }
        }

        [Fact]
        public void CancelStopsTheRunningWrite()
        {
            Prepared();
            SetDrive("WriteSpeed", "1");
            using (BurnForm form = Dialog())
            {
                Click(form, "btnStart");
                Button cancel = Get<Button>(form, "btnCancel");
                // the disc's writing is the last quarter
                AuthoringManager.ProgressHandler press = (sender, percent) =>
                {
                    // The Enabled check stops the handler from clicking again on later events once
                    // cancelling has disabled the button.
                    if (percent > 75 && cancel.Enabled)
                        cancel.PerformClick();
                };
                Next(form, press);
                Assert.False(cancel.Enabled);
                Assert.Equal("The burning is cancelled.", Get<Label>(form, "lblRemainingTime").Text);
                // The drive records the disc as not finalized.
                Assert.Equal("0", State("Finalized"));
            }
        }

        [Fact]
        public void TheMediaInfoTellsSizeTimeAndBitratesAc3WithoutMenusMp2WithAndThePreviewShowsTheMenu()
        {
            // Builds the project by hand with no preparation step, so only the figures in the
            // media information are checked.
            Project project = ProjectManager.New(Name);
            // 3 hours each net of the cut; the video at 4000 and 6000 kbps beside 896 kbps of audio
            foreach (var (file, kbps) in new[] { ("a.ts", 4896L), ("b.ts", 6896L) })
            {
                VideoTrack track = Recording(file, 0x101);
                track.Duration = 10810;
                // Size is kbps × 125 bytes per second × duration. For a.ts that is 4896 × 125 ×
                // 10810 = 6,615,720,000 bytes.
                track.Size = kbps * 10810 * 125;
                project.VideoTracks.Add(track);
            }
            // Six hours in total, formatted with the current culture's short time pattern, so the
            // expected text follows the machine's locale.
            string time = new DateTime(0).AddHours(6).ToShortTimeString();
            using (BurnForm form = Dialog())
            {
                Label info = Get<Label>(form, "label1"), bitrate = Get<Label>(form, "label2");
                Click(form, "btnStart");
                Assert.Equal("Mediainfo: Estimated size 2117MByte/Time:" + time + "(Ac3)", info.Text);
                Assert.Equal("Video (Bitrate: 803 Kbps,Min:4000,Max:6000)", bitrate.Text);
                // The second disk type yields a higher average video bitrate from the same
                // recordings.
                Get<ComboBox>(form, "cbxDiskType").SelectedIndex = 1;
                Assert.Equal("Video (Bitrate: 2195 Kbps,Min:4000,Max:6000)", bitrate.Text);
            }

            string page = Path.Combine(Folder, "menu.mpg");
            // Uses ffmpeg on the PATH to make a single 720x576 MPEG-2 frame of a test pattern as
            // the menu page. WaitForExit ensures the file is complete before it is used.
            using (Process ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=size=720x576 -frames:v 1 -c:v mpeg2video \"" + page + "\"") { UseShellExecute = false }))
                ffmpeg.WaitForExit();
            DiskMenu menu = DiskMenu.Create();
            menu.AspectRatio = TORBENIX.Basics.AspectRatio.Ar16x9;
            menu.MenuList.Add(new MenuTrack { VideoFile = page });
            // With a menu in the project, the audio shown switches from Ac3 to Mp2.
            project.GetDiskMenus().Add(menu);
            using (BurnForm form = Dialog())
            {
                Click(form, "btnStart");
                Assert.EndsWith("(Mp2)", Get<Label>(form, "label1").Text);
                Click(form, "btnPreview");
                PreviewMenu preview = Application.OpenForms.OfType<PreviewMenu>().Single();
                Assert.Equal(480, preview.ClientSize.Width);
                PictureBox picture = preview.Controls.OfType<PictureBox>().Single();
                // The preview image appears some time after the window opens, so this pumps
                // messages every 20 ms for at most 20 s until the PictureBox has an image.
                for (DateTime end = DateTime.Now.AddSeconds(20); picture.Image == null && DateTime.Now < end; Thread.Sleep(20))
                    Application.DoEvents();
                // The image keeps the 720-pixel width of the generated frame, although the
                // window's client area is 480 wide.
                Assert.Equal(720, picture.Image.Width);
            }
        }

        [Fact]
        public void TheWritersErrorExitIsShown()
        {
            Prepared();
            // No medium makes the write fail, and the label shows the step, the writer's message
            // and its exit code.
            SetDrive("Medium", "None");
            using (BurnForm form = Dialog())
            {
                Click(form, "btnStart");
                Click(form, "btnNext");
                Assert.Equal("Error: The Write step failed: ImgBurn: no medium in TORBENIX Stand-in Writer (Medium=None) (exit code 1)", Get<Label>(form, "lblRemainingTime").Text);
            }
        }
    }
}
