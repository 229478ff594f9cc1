/*
 * Tests bringing recordings into a project. It covers importing files with duplicates and adding
 * through the main window's menu and Mono's file dialog. It also covers moving, sorting and
 * renaming tracks, and undoing an import that replaced a recording. Files written with the same
 * first PTS but different lengths are treated as one recording, with the longer one kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DVR.Basics;
using TORBENIX.Projects;
using TORBENIX.Tests.Support;
using TORBENIX.Tests.TS;
using Xunit;

namespace TORBENIX.Tests.Projects
{
    [Collection("Projects")]
    public class ImportRecordingsTests : ProjectsTestBase
    {
        /// <summary>
        /// Writes a generated recording with the given frame count, starting at firstPts, into the
        /// test folder and returns its path.
        /// </summary>
        string Save(string file, long firstPts, int frames)
        {
            string path = Path.Combine(Folder, file);
            TsWriter.Recording(firstPts, frames).Save(path);
            return path;
        }

        [Fact]
        public void ImportingFlagsADuplicateDropsAShorterCopyAndReplacesByALongerOne()
        {
            Project project = ProjectManager.New(Name);
            VideoTrack old = ProjectManager.AddVideoTrack(Save("a.ts", 90000, 30));
            old.ParseProperties();
            // a.ts is rewritten with 50 frames after the old track was parsed from its 30-frame
            // version.
            Save("a.ts", 90000, 50);
            string[] files = { Save("a short.ts", 90000, 20), Path.Combine(Folder, "a.ts"), Save("b.ts", 9000000, 30) };

            // Of the 20-frame short copy, the 50-frame a.ts and b.ts starting at PTS 9000000, the
            // short copy is dropped and a.ts is marked as a duplicate.
            VideoTrackList tracks = ProjectManager.AddVideoTracks(files);
            Assert.Equal(new[] { "a.ts", "b.ts" }, tracks.Select(track => track.FileName));
            Assert.Equal(new[] { true, false }, tracks.Select(track => track.IsDuplicate));
            // The duration is that of the 50-frame file, not of the copy the old track was parsed
            // from.
            Assert.Equal(1.96, tracks[0].Duration, 6);
            // Neither AddVideoTrack nor AddVideoTracks has put a track into the project.
            Assert.Empty(project.VideoTracks);
            // AreSame matches a.ts with the old track despite their different lengths.
            Assert.True(VideoTrack.AreSame(tracks[0], old));
            Assert.False(VideoTrack.AreSame(tracks[0], tracks[1]));
        }

        [Fact]
        public void AddingTheSameRecordingTwiceThroughTheMenuAsksToFilterNamesAndListsItOnce()
        {
            string file = Save("a.ts", 90000, 10);
            using (MainWindow window = new MainWindow())
            {
                window.Show();
                window.NewProject(Name);
                for (int n = 0; n < 2; n++)
                {
                    // Mono's file dialog: the name typed into its file name box, then Open.
                    Func<string> message = null;
                    // The handler fills in the file name, arranges for the next message box to be
                    // closed with its text kept, and clicks Open; the filter limits it to forms
                    // from the Windows Forms assembly.
                    SupportUi.WhenShown<Form>(dialog =>
                    {
                        // Mono's dialog form keeps the FileDialog that opened it in a private
                        // owner field, and that object's own private fields hold the controls.
                        object owner = dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                        object Field(string name) => typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
                        ((ComboBox)Field("fileNameComboBox")).Text = file;
                        message = SupportUi.CloseMessage();
                        ((Button)Field("openSaveButton")).PerformClick();
                    }, f => f.GetType().Assembly == typeof(Form).Assembly);
                    ((ToolStripMenuItem)window.MainMenu.Items[0]).DropDownItems[5].PerformClick();
                    // Each add asks whether to filter recording names, and adding the same file a
                    // second time does not create a second track.
                    Assert.StartsWith("Do you want to Filter Recording Names", message());
                    Assert.Single(ProjectManager.Current.VideoTracks);
                }
                Assert.Equal("a.ts", window.WorkspaceView.RecordingsList.Items.Cast<VideoTrack>().Single().ToString());
            }
        }

        [Fact]
        public void TracksAreMovedSortedAndTheirNamesFiltered()
        {
            Project project = ProjectManager.New(Name);
            VideoTrack a = ProjectManager.AddVideoTrack("a.ts"), b = ProjectManager.AddVideoTrack("b.ts"), c = ProjectManager.AddVideoTrack("c.ts");
            a.Name = " Der_Tatort \t 2 ";
            b.Name = "Alpha";
            // ReorderTracks moves the first track to the second one's place: [a, b, c] becomes [b,
            // c, a], and then moving c to b's place gives [c, b, a].
            ProjectManager.ReorderTracks(a, c);
            Assert.Equal(new[] { b, c, a }, project.VideoTracks);
            ProjectManager.ReorderTracks(c, b);
            Assert.Equal(new[] { c, b, a }, project.VideoTracks);

            VideoTrackList list = new VideoTrackList { a, b, c };
            project.Profile.OutputProfile.SortField = RecordingOutputFields.PlaylistNumber;
            project.Profile.OutputProfile.SortOrder = System.Windows.Forms.SortOrder.Descending;
            ProjectManager.SortRecordings(list);
            Assert.Equal(new[] { a, b, c }, list);
            // Filtering trims the name, turns underscores into spaces and collapses runs of
            // whitespace; c, never named here, reads "c".
            ProjectManager.FilterRecordings(list);
            Assert.Equal(new[] { "Der Tatort 2", "Alpha", "c" }, list.Select(track => track.Name));
            project.Profile.OutputProfile.SortField = RecordingOutputFields.Name;
            project.Profile.OutputProfile.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            ProjectManager.SortRecordings(list);
            // Sorting by name in ascending order gives Alpha, c, Der Tatort 2; an ordinal
            // comparison would put the capital D before c, so the comparison is not ordinal.
            Assert.Equal(new[] { b, c, a }, list);
        }

        [Fact]
        public void UndoAfterAnImportThatReplacedARecordingListsItAgain()
        {
            using (MainWindow window = new MainWindow())
            {
                window.NewProject(Name);
                foreach (string file in new[] { Save("rec1.ts", 90000, 30), Save("rec2.ts", 90000, 50) })
                {
                    // Closes the next message box so that the add does not wait on it.
                    SupportUi.CloseMessage();
                    window.AddRecordings(new[] { file });
                }
                // rec2.ts has the same first PTS and more frames, so it replaces rec1.ts rather
                // than being listed beside it.
                Assert.Equal("rec2.ts", window.WorkspaceView.RecordingsList.Items.Cast<VideoTrack>().Single().ToString());
                // Undo brings rec1.ts back as the only listed recording.
                UndoController.Undo();
                Assert.Equal("rec1.ts", window.WorkspaceView.RecordingsList.Items.Cast<VideoTrack>().Single().ToString());
            }
        }
    }
}
