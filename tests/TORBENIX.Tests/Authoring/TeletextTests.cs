/*
 * Runs the teletext page dialog on generated transport streams. Each test writes a recording with
 * teletext PES packets, parses it into a VideoTrack and opens the dialog on its teletext track.
 * The first test goes through the main window: a handler scripts the dialog once it shows, reads
 * its controls through private fields, and the test then checks that the chosen page is stored and
 * can be undone. The second test builds the dialog directly and checks page times on both sides of
 * the PTS wraparound.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TORBENIX.Authoring;
using TORBENIX.Projects;
using TORBENIX.Tests.Projects;
using TORBENIX.Tests.Support;
using TORBENIX.Tests.TS;
using Xunit;

namespace TORBENIX.Tests.Authoring
{
    /// <summary>The teletext page picker (Teletext) as the main window opens it for the selected recording.</summary>
    [Collection("Projects")]
    public class TeletextTests : ProjectsTestBase
    {
        /// <summary>
        /// Reads a private instance field of the dialog by reflection; a wrong name makes GetField
        /// return null, so the call throws instead of giving a default.
        /// </summary>
        private static T Field<T>(Teletext dialog, string name) => (T)typeof(Teletext).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);

        [Fact]
        public void TheDialogPagesThroughTwoPagesAndThePageChosenBecomesTheSubtitlePage()
        {
            // Teletext (PID 0x203) 40 ms after the start: page 150 with news, page 777 with a subtitle.
            TsWriter ts = TsWriter.Recording(90000, 2);
            // 93600 − 90000 = 3600 ticks of the 90 kHz PTS clock, which is the 40 ms seen in the
            // expected times; both pages travel in this one packet.
            ts.Pes(0x203, 0xBD, 93600, new byte[] { 0x10 }.Concat(TsWriter.TeletextHeader(1, 5, 0, false, "")).Concat(TsWriter.TeletextRow(1, 2, "Nachrichten"))
                .Concat(TsWriter.TeletextHeader(7, 7, 7, false, "")).Concat(TsWriter.TeletextRow(7, 22, "  Guten Abend")).ToArray());
            string path = Path.Combine(Folder, "teletext.ts");
            ts.Save(path);
            VideoTrack recording = new VideoTrack(path);
            recording.ParseProperties();
            ProjectManager.New(Name).VideoTracks.Add(recording);
            List<string> shown = new List<string>();
            using (MainWindow window = new MainWindow())
            {
                window.Show();
                window.WorkspaceView.ShowProject(ProjectManager.Current);
                window.WorkspaceView.RecordingsList.SelectedIndex = 0;
                // The handler is set up before ChooseTeletextPage opens the dialog, and it records
                // an entry after each step.
                SupportUi.WhenShown<Teletext>(dialog =>
                {
                    try
                    {
                        TextBox page = Field<TextBox>(dialog, "pageBox");
                        // Each entry is the page box text followed by the subtitle box's first two
                        // lines, the time and then the page text.
                        void Show() => shown.Add(page.Text + " " + string.Join(" ", Field<RichTextBox>(dialog, "subtitleBox").Lines.Take(2)));
                        Show();
                        // Next goes from 150 to 777, Back returns to 150, and typing 777 with
                        // Enter jumps there directly, giving the four expected entries.
                        Field<Button>(dialog, "nextButton").PerformClick();
                        Show();
                        Field<Button>(dialog, "backButton").PerformClick();
                        Show();
                        page.Text = "777";
                        SupportUi.Call(page, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                        Show();
                        Field<Button>(dialog, "okButton").PerformClick();
                    }
                    catch (System.Exception e)
                    {
                        // A failure is recorded as an entry so the assertion below shows it, and
                        // closing the dialog lets ChooseTeletextPage return.
                        shown.Add(e.ToString());
                        dialog.Close();
                    }
                });
                window.ChooseTeletextPage();
            }
            string news = "150 00:00:00.040 Nachrichten", subtitle = "777 00:00:00.040 Guten Abend";
            // The row's leading spaces do not appear in the expected subtitle line.
            Assert.Equal(new[] { news, subtitle, news, subtitle }, shown);
            Assert.Equal(777, ProjectManager.Current.VideoTracks[0].OtherTracks.OfType<TeletextTrack>().Single().SubtitlePage);
            // Undoing the page choice returns the track to subtitle page 0.
            UndoController.Undo();
            Assert.Equal(0, ProjectManager.Current.VideoTracks[0].OtherTracks.OfType<TeletextTrack>().Single().SubtitlePage);
        }

        [Fact]
        public void APageJustBeforeTheFirstPtsShowsAtTheStartAndOnePastTheWraparoundAfterIt()
        {
            // First PTS 1 s before the 33-bit wraparound (a whole millisecond); page 150 0.44 s before it, page 777 1.04 s after it.
            long first = (TsWriter.Wrap - 90000) / 90 * 90;
            TsWriter ts = TsWriter.Recording(first, 2);
            ts.Pes(0x203, 0xBD, first - 39600, new byte[] { 0x10 }.Concat(TsWriter.TeletextHeader(1, 5, 0, false, "")).Concat(TsWriter.TeletextRow(1, 2, "Vorher")).ToArray());
            ts.Pes(0x203, 0xBD, first + 93600, new byte[] { 0x10 }.Concat(TsWriter.TeletextHeader(7, 7, 7, false, "")).Concat(TsWriter.TeletextRow(7, 22, "Nachher")).ToArray());
            string path = Path.Combine(Folder, "wrap.ts");
            ts.Save(path);
            VideoTrack recording = new VideoTrack(path);
            recording.ParseProperties();
            using (Teletext dialog = new Teletext(recording, recording.OtherTracks.OfType<TeletextTrack>().Single()))
            {
                dialog.Show();
                // Page 150 lies 39600 ticks (0.44 s) before the first PTS and is shown at the
                // start rather than at a negative time.
                Assert.Equal("00:00:00.000", Field<RichTextBox>(dialog, "subtitleBox").Lines[0]);
                Field<Button>(dialog, "nextButton").PerformClick();
                // 93600 ticks after the first PTS lands past the wraparound yet still reads as
                // 1.040 s, so the time is counted across it.
                Assert.Equal("00:00:01.040", Field<RichTextBox>(dialog, "subtitleBox").Lines[0]);
            }
        }
    }
}
