/*
 * Checks that Context follows the main window. It tracks the project passed to
 * RaiseProjectChanged, the recordings selected in the workspace list and the selected menu, which
 * is cleared once the window is disposed.
 */
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using Xunit;

namespace TORBENIX.Tests.Projects
{
    [Collection("Projects")]
    public class ContextTests : ProjectsTestBase
    {
        [Fact]
        public void TheContextFollowsTheMainWindowAndTheOpenProject()
        {
            using (MainWindow window = new MainWindow())
            {
                Project project = ProjectManager.New(Name);
                project.VideoTracks.Add(Recording("a.ts", 0x100));
                project.VideoTracks.Add(Recording("b.ts", 0x200));
                ProjectManager.RaiseProjectChanged(project);
                Assert.Same(project, Context.Current);

                var list = window.WorkspaceView.RecordingsList;
                list.SetSelected(1, true);
                Assert.Same(project.VideoTracks[1], Context.Recording);
                // With two recordings selected, Context.Recording is null and only
                // SelectedRecordings holds them.
                list.SetSelected(0, true);
                Assert.Equal(2, Context.SelectedRecordings.Count);
                Assert.Null(Context.Recording);
                // Opening a new project clears the recording selection.
                ProjectManager.New(Name + " 2");
                Assert.Empty(Context.SelectedRecordings);

                DiskMenu menu = new DiskMenu();
                window.WorkspaceView.SelectedMenu = menu;
                Assert.Same(menu, Context.Menu);
            }
            // Disposing the window clears the context's menu.
            Assert.Null(Context.Menu);
        }
    }
}
