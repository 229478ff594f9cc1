/*
 * Drives ProjectManager's static project lifecycle through New, Save, Close and Load, both
 * directly and through MainWindow. It checks the events raised, renaming on save, the dialogs of a
 * failing save and loading a missing project. Each test works on the unique Name and scratch
 * Folder from ProjectsTestBase, whose Dispose closes the project and deletes the project folders,
 * so a test may leave a project open. The Projects collection runs these tests one at a time
 * because ProjectManager.Current, its events and Globals.MainWindow are shared static state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DVR.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.Settings;
using Xunit;

namespace TORBENIX.Tests.Projects
{
    [Collection("Projects")]
    public class ProjectManagerTests : ProjectsTestBase
    {
        [Fact]
        public void MainWindowMakesSavesAndOpensAProject()
        {
            // Constructing the window registers it as Globals.MainWindow and disposing it clears
            // that again, which the assert after the using block relies on.
            using (MainWindow window = new MainWindow())
            {
                Assert.Same(window, Globals.MainWindow);
                window.NewProject(Name);
                Assert.Equal(Name, window.WorkspaceView.ProjectName);
                ProjectManager.Current.VideoTracks.Add(Recording("a.ts", 0x100));
                window.SaveProject(null);
                Assert.True(File.Exists(Paths.GetProjectFile(Name)));

                // Closing through ProjectManager rather than the window must still empty the
                // window's recordings list, so the list follows the manager, not the window's own
                // calls.
                ProjectManager.Close();
                Assert.Empty(window.WorkspaceView.RecordingsList.Items);
                window.OpenProject(Name);
                Assert.Equal(Name, window.WorkspaceView.ProjectName);
                // The list item reads a.ts because Recording names each track after its file.
                Assert.Equal("a.ts", window.WorkspaceView.RecordingsList.Items[0].ToString());
            }
            Assert.Null(Globals.MainWindow);
        }

        [Fact]
        public void TwoRecordingsAreSavedLoadedBackEqualAndClosedWithTheEventsInOrder()
        {
            List<string> events = new List<string>();
            // The handlers are kept in variables so the finally block can detach them; a static
            // event still holding them would keep logging into this list during later tests.
            System.EventHandler<GenericEventArgs<Project>> loaded = (s, e) => events.Add("Loaded"), changed = (s, e) => events.Add("Changed"), closed = (s, e) => events.Add("Closed");
            System.EventHandler<GenericEventArgs<VideoTrackList>> ask = (s, e) => events.Add("AskMerge " + e.Value.Count);
            ProjectManager.ProjectLoaded += loaded;
            ProjectManager.ProjectChanged += changed;
            ProjectManager.ProjectClosed += closed;
            try
            {
                Project project = ProjectManager.New(Name);
                project.Label = "Holiday";
                project.DiscFromat = Project.DiscType.BD;
                project.VideoTracks.Add(Recording("a.ts", 0x100));
                project.VideoTracks.Add(Recording("b.ts", 0x200));
                // The serialised text is taken before saving, so the comparison after Load covers
                // every field XmlSerializer writes, including cuts, chapters and audio.
                string[] saved = { Xml(project.VideoTracks[0]), Xml(project.VideoTracks[1]) };
                ProjectManager.Save();
                ProjectManager.Close();
                Assert.Null(ProjectManager.Current);

                Project read = ProjectManager.Load(Name);
                Assert.Equal("Holiday", read.Label);
                Assert.Equal(Project.DiscType.BD, read.DiscFromat);
                Assert.Equal(saved, new[] { Xml(read.VideoTracks[0]), Xml(read.VideoTracks[1]) });
                Assert.Equal(Path.Combine(Folder, "b.ts"), read.VideoTracks[1].FilePath);

                // With no handler attached the raise reports false; with one it reports true, and
                // the handler sees the two loaded tracks.
                Assert.False(ProjectManager.RaiseAskMergeTracks(read.VideoTracks));
                ProjectManager.AskMergeTracks += ask;
                Assert.True(ProjectManager.RaiseAskMergeTracks(read.VideoTracks));
                ProjectManager.AskMergeTracks -= ask;
                ProjectManager.Close();
            }
            finally
            {
                ProjectManager.ProjectLoaded -= loaded;
                ProjectManager.ProjectChanged -= changed;
                ProjectManager.ProjectClosed -= closed;
            }
            // Trace of the expected order: New logs Closed then Loaded even with nothing open, two
            // Changed follow, and Close logs Closed. Load repeats Closed, Loaded and two Changed,
            // then come the merge query and the final Closed.
            Assert.Equal(new[] { "Closed", "Loaded", "Changed", "Changed", "Closed", "Closed", "Loaded", "Changed", "Changed", "AskMerge 2", "Closed" }, events);
        }

        [Fact]
        public void SavingUnderANewNameRenamesOnlyWhenAsked()
        {
            // OutputDir is static, so its value is kept here and put back in finally for the other
            // tests.
            string outputDir = DVDAuthor.OutputDir;
            // an output folder named after the project, in a folder of the same name
            DVDAuthor.OutputDir = Path.Combine(Folder, Name, Name);
            try
            {
                ProjectManager.New(Name);
                // Saving a copy without renaming writes the new file with the new name inside it,
                // but leaves the open project and OutputDir untouched.
                ProjectManager.Save(Name + " 2", false);
                Assert.Equal(Name, ProjectManager.Current.Name);
                Assert.Equal(Path.Combine(Folder, Name, Name), DVDAuthor.OutputDir);
                Assert.Equal(Name + " 2", ((Project)XmlSerializer.LoadData(Paths.GetProjectFile(Name + " 2"), typeof(Project), null)).Name);

                // With renaming asked for, only the last folder of OutputDir takes the new name.
                // Folder/Name/Name becomes Folder/Name/Name 2, while the parent folder of the same
                // name stays as it was.
                ProjectManager.Save(Name + " 2", true);
                Assert.Equal(Name + " 2", ProjectManager.Current.Name);
                Assert.Equal(Path.Combine(Folder, Name, Name + " 2"), DVDAuthor.OutputDir);
                Assert.False(ProjectManager.CheckProjectExists(Name));
            }
            finally
            {
                DVDAuthor.OutputDir = outputDir;
            }
        }

        [Fact]
        public void ASaveThatFailsEndsWithIgnore()
        {
            ProjectManager.New(Name);
            // the project's file is a folder: every write fails
            Directory.CreateDirectory(Paths.GetProjectFile(Name));
            int shown = 0;
            Form last = null;
            // A Windows Forms timer ticks on this thread only while messages are pumped, so it
            // runs while Save waits in its modal dialog.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Only visible forms from the Windows Forms assembly are taken, leaving the
                    // program's own forms alone, and last stops one dialog from being clicked
                    // twice between ticks.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f != last && f.GetType().Assembly == typeof(Form).Assembly);
                    if (box == null)
                        return;
                    last = box;
                    // The first dialog is answered Ignore and any later one Abort; shown staying
                    // at 1 proves that Ignore ended the save without a second prompt.
                    string answer = ++shown == 1 ? "Ignore" : "Abort";
                    box.Controls.OfType<Button>().Single(b => b.Text == answer).PerformClick();
                };
                timer.Start();
                ProjectManager.Save();
            }
            Assert.Equal(1, shown);
        }

        [Fact]
        public void LoadingAMissingProjectLeavesNoneOpen()
        {
            Project open = ProjectManager.New(Name), closed = null;
            System.EventHandler<GenericEventArgs<Project>> seen = (s, e) => closed = e.Value;
            ProjectManager.ProjectClosed += seen;
            // The name was never saved, so Load returns null, yet it has already closed the open
            // project, as ProjectClosed reports with that very object.
            Assert.Null(ProjectManager.Load(Name));
            ProjectManager.ProjectClosed -= seen;
            Assert.Same(open, closed);
            Assert.Null(ProjectManager.Current);
            Assert.Equal("none", ProjectManager.SupportRequestProjectName);
        }
    }
}
