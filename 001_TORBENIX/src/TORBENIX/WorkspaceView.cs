/*
 * The workspace area of the main window: the open project's name and its recordings. The
 * recordings selected in the list are the context's selected recordings.
 */
using System.Windows.Forms;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX
{
    public class WorkspaceView : UserControl
    {
        private readonly Label projectLabel = new Label { Dock = DockStyle.Top, Height = 24 };

        public WorkspaceView()
        {
            RecordingsList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, SelectionMode = SelectionMode.MultiExtended };
            RecordingsList.SelectedIndexChanged += (s, e) =>
            {
                VideoTrackList selected = new VideoTrackList();
                foreach (VideoTrack track in RecordingsList.SelectedItems)
                    selected.Add(track);
                Context.SelectedRecordings = selected;
            };
            Controls.Add(RecordingsList);
            Controls.Add(projectLabel);
        }

        public ListBox RecordingsList { get; }

        /// <summary>The disc menu being edited (Context.Menu).</summary>
        public DiskMenu SelectedMenu { get; set; }

        public string ProjectName
        {
            get { return projectLabel.Text; }
            set { projectLabel.Text = value; }
        }

        /// <summary>Lists the project's recordings; null empties the view.</summary>
        public void ShowProject(Project project)
        {
            RecordingsList.BeginUpdate();
            RecordingsList.Items.Clear();
            if (project != null)
                foreach (VideoTrack track in project.VideoTracks)
                    RecordingsList.Items.Add(track);
            RecordingsList.EndUpdate();
            ProjectName = project?.Name ?? "";
        }
    }
}
