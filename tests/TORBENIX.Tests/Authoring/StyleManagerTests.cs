/*
 * Tests StyleManager applying a .style XML file to a menu, then MainWindow building the automatic
 * menus for a recording, styling them and saving and reopening the project. Menu builds a page of
 * two labelled buttons in a chapter layout plus one free text element. Texts collects the five
 * text elements a style should change: the free text, the two buttons and their two labels, in
 * that order.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TORBENIX.Authoring;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using Xunit;

namespace TORBENIX.Tests.Authoring
{
    [Collection("Projects")]
    public class StyleManagerTests : TORBENIX.Tests.Projects.ProjectsTestBase
    {
        /// <summary>A laid-out page of two labelled buttons and a text.</summary>
        private static DiskMenu Menu()
        {
            DiskMenu menu = DiskMenu.Create().SetLayout(2, 1, LayoutType.Chapters).SetLabelLevel(1);
            menu.Elements.Add(new TextElement(menu) { Text = "Play" });
            return menu;
        }

        private static TextElement[] Texts(DiskMenu menu) =>
            menu.Elements.OfType<TextElement>().Concat(menu.MenuList[0].TrackList).Concat(menu.MenuList[0].TrackList.Select(track => track.DldMenuTrack)).ToArray();

        [Fact]
        public void AStyleGivesTheMenuItsColoursAndFontsAndItsBackgroundOnlyWhenAsked()
        {
            // The path has no extension, and ApplyToMenu receives it in that form. The style names
            // its background by file name only.
            string style = Path.Combine(Folder, "Night");
            File.WriteAllText(style + ".style", "<MenuStyle FocusColor=\"Red\" Font=\"Arial, 30pt, style=Bold\" TextColor=\"Yellow\" BackColor=\"Blue\" BackgroundImage=\""
                + Path.GetFileName(LayoutManagerTests.Picture(Folder, Color.Green)) + "\" />");
            // Three separate menus are needed because each apply call changes the menu it is
            // given.
            DiskMenu menu = Menu(), last = Menu(), lastWithout = Menu();

            // Passing false leaves the background image unset.
            StyleManager.ApplyToMenu(style, menu, false);
            Assert.Equal(Color.Red, menu.FocusColor);
            Assert.Equal(5, Texts(menu).Length);
            Assert.All(Texts(menu), text => Assert.True(text.Font.Size == 30 && text.Font.Bold && text.TextColor == Color.Yellow && text.BackColor == Color.Blue));
            Assert.Null(menu.BackgroundImage);

            // Both "last style" calls reuse the style applied just before; only the second one
            // sets the background.
            StyleManager.ApplyLastStyleToMenuWithoutBgImage(lastWithout);
            Assert.Equal(Color.Red, lastWithout.FocusColor);
            Assert.Null(lastWithout.BackgroundImage);
            StyleManager.ApplyLastStyleToMenu(last);
            // Index 3 is the first button's label in Texts' order.
            Assert.Equal(Color.Yellow, Texts(last)[3].TextColor);
            Assert.Equal(Color.Green.ToArgb(), ((Bitmap)last.BackgroundImage).GetPixel(1, 1).ToArgb());
        }

        [Fact]
        public void TheMainWindowBuildsTheAutomaticMenusOfTheRecordingAndAppliesTheDefaultStyle()
        {
            using (MainWindow window = new MainWindow())
            {
                // With no selected recordings and no video tracks, BuildAutomaticMenus returns
                // null.
                Context.SelectedRecordings = null;
                window.NewProject(Name);
                Assert.Null(window.BuildAutomaticMenus());
                VideoTrack track = Recording("Trip.ts", 0x100);
                // Adds eleven chapters, the first at frame 100 and 21 s.
                for (int n = 1; n < 12; n++)
                    track.ChapterList.Add(new Chapter(n * 100, Seconds(20 + n)));
                ProjectManager.Current.VideoTracks.Add(track);

                DiskMenu menu = window.BuildAutomaticMenus();
                Assert.Equal(2, menu.MenuList.Count);
                Assert.Equal("Trip.ts", menu.Name);
                // The built menu is the one entry shown in the workspace menu list.
                Assert.Same(menu, window.WorkspaceView.MenusList.Items.Cast<DiskMenu>().Single());

                // ApplyStyle works on the menu selected in the list, so the selection is set
                // first.
                window.WorkspaceView.MenusList.SelectedItem = menu;
                window.ApplyStyle(StyleManager.DefaultStyle);
                Assert.Equal(Color.FromArgb(255, 200, 0), menu.FocusColor);
                Assert.NotNull(menu.BackgroundImage);
                Assert.Equal(24, menu.MenuList[1].TrackList[0].Font.Size);
                // Applying the style leaves an undo step behind.
                Assert.True(UndoController.CanUndo);

                // The pages and the registered layouts are saved with the project and read back.
                window.SaveProject(null);
                window.OpenProject(Name);
                DiskMenu read = ProjectManager.Current.GetDiskMenus().Single();
                Assert.Equal(12, read.MenuList[1].TrackList.Count);
                Assert.Equal(Color.FromArgb(255, 200, 0), read.FocusColor);
                Assert.Single(ProjectManager.Current.ProjectMenus);
            }
        }
    }
}
