/*
 * The workspace area of the main window: the open project's name, its recordings and its disc
 * menus. The recordings selected in the list are the context's selected recordings; the menu
 * selected is SelectedMenu, shown below the recordings with the handles of the element selected in it;
 * the property grid shows and edits that element (else the menu).
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Core;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskConfiguration;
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
            MenuPicture = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };
            MenuPicture.MouseDown += (s, e) => SelectElement(SelectedMenu?.Elements.LastOrDefault(element => element.Bounds.Contains(e.Location)));
            Properties = new PropertyGrid { Dock = DockStyle.Right, Width = 260 };
            Properties.PropertyValueChanged += (s, e) =>
            {
                selectedMenu.GenerateElementPreviewImages(selectedMenu, selectedMenu.AspectRatio.ToString());
                SelectElement(SelectedElement);
            };
            Panel menuPanel = new Panel { Dock = DockStyle.Bottom, Height = 320, AutoScroll = true };
            menuPanel.Controls.Add(MenuPicture);
            Controls.Add(RecordingsList);
            Controls.Add(menuPanel);
            Controls.Add(projectLabel);
            Controls.Add(MenusList);
            Controls.Add(Properties);
        }

        public ListBox RecordingsList { get; }

        /// <summary>The open project's disc menus.</summary>
        public ListBox MenusList { get; }

        /// <summary>The disc menu being edited (Context.Menu).</summary>
        public DiskMenu SelectedMenu
        {
            get { return selectedMenu; }
            set
            {
                selectedMenu = value;
                SelectElement(null);
            }
        }
        private DiskMenu selectedMenu;

        /// <summary>The selected menu as shown: its background, its elements (PreviewImage) and the selected element's handles.</summary>
        public PictureBox MenuPicture { get; }

        /// <summary>The properties of the selected element, else of the selected menu; a change draws the menu anew.</summary>
        public PropertyGrid Properties { get; }

        /// <summary>The element of the selected menu clicked last, null when none.</summary>
        public Element SelectedElement { get; private set; }

        /// <summary>Selects the element and draws the selected menu anew.</summary>
        private void SelectElement(Element element)
        {
            SelectedElement = element;
            Properties.SelectedObject = (object)element ?? selectedMenu;
            Image old = MenuPicture.Image;
            MenuPicture.Image = null;
            if (selectedMenu != null)
            {
                Size size = selectedMenu.Size.IsEmpty ? DiskConfig.Frame : selectedMenu.Size;
                Bitmap picture = new Bitmap(size.Width, size.Height);
                using (Graphics g = Graphics.FromImage(picture))
                {
                    g.Clear(Color.Black);
                    if (selectedMenu.BackgroundImage != null)
                        g.DrawImage(selectedMenu.BackgroundImage, 0, 0, size.Width, size.Height);
                    if (selectedMenu.PreviewImage != null)
                        g.DrawImage(selectedMenu.PreviewImage, 0, 0, size.Width, size.Height);
                    if (element != null)
                        new DefaultAdorner(element).DrawHandles(g);
                }
                MenuPicture.Image = picture;
            }
            old?.Dispose();
        }

        public string ProjectName
        {
            get { return projectLabel.Text; }
            set { projectLabel.Text = value; }
        }

        /// <summary>Lists the project's recordings, none selected (nor in the context), and its menus, keeping the selected menu; null empties the view.</summary>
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
                foreach (DiskMenu diskMenu in project.GetDiskMenus())
                    MenusList.Items.Add(diskMenu);
            }
            RecordingsList.EndUpdate();
            Context.SelectedRecordings = new VideoTrackList();
            MenusList.SelectedIndex = menu == null ? -1 : MenusList.Items.IndexOf(menu);
            SelectedMenu = MenusList.SelectedItem as DiskMenu;
            ProjectName = project?.Name ?? "";
        }
    }
}
