/*
 * Checks where the workspace draws selection handles. A blue 720×576 menu holds a full-frame text
 * element under a smaller one, and a click lands inside both. The picture is then sampled at the
 * smaller element's corners, edge midpoints and centre.
 */
using System.Drawing;
using System.Windows.Forms;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Tests.Support;
using Xunit;

namespace TORBENIX.Tests.Core
{
    /// <summary>The selection handles (DefaultAdorner) as the main window's view of the selected menu draws them.</summary>
    public class SelectionAdornerTests
    {
        [Fact]
        public void ClickingAnElementOfTheSelectedMenuDrawsHandlesAtItsCornersAndEdges()
        {
            DiskMenu menu = DiskMenu.Create();
            Bitmap blue = new Bitmap(720, 576);
            using (Graphics g = Graphics.FromImage(blue))
                g.Clear(Color.Blue);
            menu.BackgroundImage = blue;
            menu.Elements.Add(new TextElement { Bounds = new Rectangle(0, 0, 720, 576) });
            menu.Elements.Add(new TextElement { Bounds = new Rectangle(100, 200, 200, 100) });
            using (WorkspaceView view = new WorkspaceView())
            {
                view.SelectedMenu = menu;
                // The click at (150, 250) lies inside both elements; the later-added one at (100,
                // 200, 200, 100) is expected to become the selection.
                SupportUi.Call(view.MenuPicture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 150, 250, 0));
                Assert.Same(menu.Elements[1], view.SelectedElement);
                Bitmap picture = (Bitmap)view.MenuPicture.Image;
                foreach (int x in new[] { 100, 200, 300 })
                    foreach (int y in new[] { 200, 250, 300 })
                    {
                        // Of the nine points, the eight corners and edge midpoints carry handles;
                        // (200, 250) is the element's centre and has none.
                        bool handle = x != 200 || y != 250;
                        // the handle's white middle and black edge 3 pixels away; blue elsewhere
                        Assert.Equal(handle ? Color.White.ToArgb() : Color.Blue.ToArgb(), picture.GetPixel(x, y).ToArgb());
                        Assert.Equal(handle ? Color.Black.ToArgb() : Color.Blue.ToArgb(), picture.GetPixel(x - 3, y).ToArgb());
                    }
                // A point on the top edge halfway between two handles stays blue, so no outline
                // joins the handles.
                Assert.Equal(Color.Blue.ToArgb(), picture.GetPixel(150, 200).ToArgb());
            }
        }
    }
}
