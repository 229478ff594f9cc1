/*
 * The workspace area of the main window: the open project's name, its recordings and its disc
 * menus. The recordings selected in the list are the context's selected recordings; the menu
 * selected is SelectedMenu.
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
            MenusList = new ListBox { Dock = DockStyle.Right, Width = 220, IntegralHeight = false, DisplayMember = "Name" };
            MenusList.SelectedIndexChanged += (s, e) => SelectedMenu = MenusList.SelectedItem as DiskMenu;
            Controls.Add(RecordingsList);
            Controls.Add(projectLabel);
            Controls.Add(MenusList);
        }

        public ListBox RecordingsList { get; }

        /// <summary>The open project's disc menus.</summary>
        public ListBox MenusList { get; }

        /// <summary>The disc menu being edited (Context.Menu).</summary>
        public DiskMenu SelectedMenu { get; set; }

        public string ProjectName
        {
            get { return projectLabel.Text; }
            set { projectLabel.Text = value; }
        }

        /// <summary>Lists the project's recordings and menus, keeping the selected menu; null empties the view.</summary>
        public void ShowProject(Project project)
        {
            DiskMenu menu = SelectedMenu;
            RecordingsList.BeginUpdate();
            RecordingsList.Items.Clear();
            MenusList.Items.Clear();
            if (project != null)
            {
                foreach (VideoTrack track in project.VideoTracks)
                    RecordingsList.Items.Add(track);
                foreach (DiskMenu diskMenu in project.get_DiskMenus())
                    MenusList.Items.Add(diskMenu);
            }
            RecordingsList.EndUpdate();
            MenusList.SelectedIndex = menu == null ? -1 : MenusList.Items.IndexOf(menu);
            SelectedMenu = MenusList.SelectedItem as DiskMenu;
            ProjectName = project?.Name ?? "";
        }
    }
}
