/*
 * Selects a menu and then one of its buttons in the workspace, and edits the button's link through
 * the property grid as a user would. It then checks the target converted from a file name, the
 * redrawn menu picture and the XML saved with the project.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Tests.Projects;
using TORBENIX.Tests.Support;
using Xunit;

namespace TORBENIX.Tests.Main
{
    /// <summary>The workspace's property grid on the selected menu element: a link chosen there, drawn and saved with the project.</summary>
    [Collection("Projects")]
    public class WorkspacePropertiesTests : ProjectsTestBase
    {
        /// <summary>
        /// Flattens a grid item tree depth-first, each item before its children, so that a property
        /// can be found by name at any level.
        /// </summary>
        private static IEnumerable<GridItem> All(GridItem item) => new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(All));

        [Fact]
        public void AClickedButtonShowsItsPropertiesAndALinkChangedThereIsDrawnAndSaved()
        {
            Project project = ProjectManager.New(Name);
            project.VideoTracks.AddRange(new[] { Recording("a.ts", 0x100), Recording("b.ts", 0x200) });
            DiskMenu menu = DiskMenu.Create();
            menu.Name = "Main";
            ButtonElement button = new ButtonElement(menu) { Bounds = new Rectangle(100, 100, 200, 50) };
            menu.Elements.Add(button);
            project.GetDiskMenus().Add(menu);
            using (Form form = new Form())
            using (WorkspaceView view = new WorkspaceView { Dock = DockStyle.Fill })
            {
                form.Controls.Add(view);
                form.Show();
                view.ShowProject(project);
                view.MenusList.SelectedIndex = 0;
                Assert.Same(menu, view.Properties.SelectedObject);
                // (150, 120) falls inside the button's bounds (100, 100, 200, 50), so the click
                // selects the button.
                SupportUi.Call(view.MenuPicture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 150, 120, 0));
                Assert.Same(button, view.Properties.SelectedObject);

                GridItem root = view.Properties.SelectedGridItem;
                // Walks up from the selected item to the grid's root so that every property can be
                // searched.
                while (root.Parent != null)
                    root = root.Parent;
                GridItem Item(string name) => All(root).Single(item => item.PropertyDescriptor?.Name == name);
                // Calls the grid item's own SetValue by reflection, so the change goes through the
                // grid and its converter rather than straight to the button; Single inside Item
                // throws if the name is missing or appears twice.
                void Set(string name, object value) => Item(name).GetType().GetMethod("SetValue", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Item(name), new[] { value, null });
                // The link type is set first because the values the target accepts depend on it.
                Set("LinkedType", LinkType.Title);
                Image before = view.MenuPicture.Image;
                // The file name "b.ts" converts to index 1, the second recording.
                Set("LinkedTarget", "b.ts");
                Assert.Equal(1, button.LinkedTarget);
                Assert.NotSame(before, view.MenuPicture.Image);
            }
            ProjectManager.Save();
            // The target is saved as an index, in Menus/<menu name>/<menu name>.xml under the
            // project folder.
            Assert.Contains("Target=\"1\"", File.ReadAllText(Path.Combine(DVR.Basics.Paths.ProjectRoot, Name, "Menus", "Main", "Main.xml")));
        }
    }
}
