/*
 * Exercises UndoController's snapshot history over ProjectManager.Current. Undo and Redo swap
 * whole project snapshots in, snapshots under one token count once, only five steps are kept, and
 * Dirty follows Saved. The controller is static, so each test clears it first, and the first test
 * also clears it in finally.
 */
using System.Collections.Generic;
using TORBENIX.Projects;
using Xunit;

namespace TORBENIX.Tests.Projects
{
    [Collection("Projects")]
    public class UndoControllerTests : ProjectsTestBase
    {
        [Fact]
        public void UndoAndRedoSwapTheSnapshotsIn()
        {
            ProjectManager.New(Name).VideoTracks.Add(Recording("a.ts", 0x100));
            UndoController.Clear();
            List<Project> updates = new List<Project>();
            System.EventHandler<DVR.Basics.GenericEventArgs<Project>> update = (s, e) => updates.Add(e.Value);
            UndoController.Update += update;
            try
            {
                // The snapshot is taken before the edits; Undo returns to it, with a null Label
                // and the one cut that Recording adds.
                UndoController.Snapshot();
                ProjectManager.Current.Label = "changed";
                ProjectManager.Current.VideoTracks[0].CutList.Clear();
                Assert.True(UndoController.CanUndo);

                UndoController.Undo();
                Assert.Null(ProjectManager.Current.Label);
                Assert.Single(ProjectManager.Current.VideoTracks[0].CutList);
                Assert.False(UndoController.CanUndo);
                Assert.True(UndoController.CanRedo);

                UndoController.Redo();
                Assert.Equal("changed", ProjectManager.Current.Label);
                Assert.Empty(ProjectManager.Current.VideoTracks[0].CutList);
                Assert.Equal(2, updates.Count);
                // Update fires once for Undo and once for Redo, and Redo's event carries the
                // object that is now Current, so the project is replaced rather than edited in
                // place.
                Assert.Same(ProjectManager.Current, updates[1]);
            }
            finally
            {
                UndoController.Update -= update;
                UndoController.Clear();
            }
        }

        [Fact]
        public void SnapshotsOfOneTokenCountOnceAndTheHistoryKeepsFive()
        {
            ProjectManager.New(Name);
            UndoController.Clear();
            UndoController.Snapshot("name");
            ProjectManager.Current.Label = "1";
            // A second snapshot under the same token is merged into the first, so one Undo goes
            // back past both edits.
            UndoController.Snapshot("name");
            ProjectManager.Current.Label = "2";
            UndoController.Undo();
            Assert.Null(ProjectManager.Current.Label);
            Assert.False(UndoController.CanUndo);

            // Seven snapshots but five undos: the history holds at most five steps.
            for (int n = 0; n < 7; n++)
                UndoController.Snapshot();
            int undos = 0;
            for (; UndoController.CanUndo; undos++)
                UndoController.Undo();
            Assert.Equal(5, undos);
            Assert.True(UndoController.Dirty);
            UndoController.Saved();
            Assert.False(UndoController.Dirty);
            UndoController.Clear();
        }
    }
}
