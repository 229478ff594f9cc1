/*
 * Tests LayoutManager's automatic main and chapter menus and the saving and restoring of a menu
 * layout. Each test starts a new project, calls LayoutManager, then checks the pages, the track
 * types and bounds, and the files written under the project's Menus folder. Picture makes
 * solid-colour PNGs used as backgrounds and is also used by StyleManagerTests. Read and Xml load
 * and serialise menus so that layouts can be compared by their XML, and Near compares colours with
 * a tolerance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using TORBENIX.Authoring;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskConfiguration;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Tests.Projects;
using Xunit;

namespace TORBENIX.Tests.Authoring
{
    /// <summary>
    /// Sharing the "Projects" collection keeps these tests from running in parallel with the other
    /// project tests.
    /// </summary>
    [Collection("Projects")]
    public class LayoutManagerTests : ProjectsTestBase
    {
        /// <summary>Chapter starts of a recording of 12 chapters, 10 s apart.</summary>
        private static readonly List<double> Chapters = Enumerable.Range(0, 12).Select(n => n * 10.0).ToList();

        /// <summary>A picture of one colour, saved as PNG in the folder.</summary>
        internal static string Picture(string folder, Color color)
        {
            // The file is named after the colour, so Color.Red gives "Red.png"; a second call with
            // the same colour overwrites it.
            string file = Path.Combine(folder, color.Name + ".png");
            using (Bitmap picture = new Bitmap(64, 48))
            {
                using (Graphics g = Graphics.FromImage(picture))
                    g.Clear(color);
                picture.Save(file, ImageFormat.Png);
            }
            return file;
        }

        /// <summary>
        /// Called with no parts, this returns the Menus folder itself.
        /// </summary>
        private string Menus(params string[] path) => Path.Combine(new[] { DVR.Basics.Paths.ProjectRoot, Name, "Menus" }.Concat(path).ToArray());

        private static DiskMenu Read(string file)
        {
            using (FileStream stream = File.OpenRead(file))
                return DiskMenu.Read(stream);
        }

        private static string Xml(DiskMenu menu)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                menu.Write(stream);
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Sums the absolute R, G and B differences and ignores alpha. (0,0,255) against
        /// (10,10,240) gives 10+10+15 = 35, which counts as near.
        /// </summary>
        private static bool Near(Color a, Color b) => Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B) < 40;

        [Fact]
        public void TheMainMenuHasEightButtonsInTheFrameWithLabelsBelowThemAndTwoTitleLabels()
        {
            ProjectManager.New(Name);
            // Exactly one page is expected.
            MenuTrack page = Assert.Single(LayoutManager.CreateAutomaticMainMenu("Main", 0, 1).MenuList);
            Assert.Equal(3, page.LabelLevel);
            Assert.Equal(8, page.TracksPerMenu);
            Assert.True(page.Preview);
            // Ten tracks: eight buttons with their labels, then two of type Dld.
            Assert.Equal(10, page.TrackList.Count);
            Rectangle frame = new Rectangle(Point.Empty, DiskConfig.Frame);
            Assert.All(page.TrackList.Take(8), track =>
            {
                Assert.Equal(DvrTrackType.Track, track.TrackType);
                Assert.True(frame.Contains(track.Bounds) && frame.Contains(track.DldMenuTrack.Bounds));
                // Each label starts at or below the bottom of its button.
                Assert.True(track.DldMenuTrack.Bounds.Top >= track.Bounds.Bottom);
            });
            Assert.All(page.TrackList.Skip(8), track => Assert.True(track.TrackType == DvrTrackType.Dld && frame.Contains(track.Bounds)));

            // Recordings that need a best-fit bitrate leave no room for menus.
            Directory.CreateDirectory(ProjectManager.Current.BaseFolder);
            // Writes the project's settings file with one best-fit recording named Trip.
            File.WriteAllText(Path.Combine(ProjectManager.Current.BaseFolder, Name + ".xml"),
                "<ProgramSetting><CurrentUsage><BestFitTracks><string>Trip</string></BestFitTracks></CurrentUsage></ProgramSetting>");
            // Assert.Throws requires the exact Exception type, not a subclass.
            Assert.Throws<Exception>(() => LayoutManager.CreateAutomaticMainMenu("Main", 0, 1));
        }

        [Fact]
        public void TwelveChaptersOnAGridOfTwelveMakeOneChapterPageWithItsBackgroundAndLayout()
        {
            ProjectManager.New(Name);
            // The chapter list holds 12 starts, 0 to 110 s in steps of 10.
            DiskMenu menu = LayoutManager.CreateAutomaticChapterMenu("Trip.ts", 4, 3, 0, 0, 12, Picture(Folder, Color.Red), 1, Chapters);

            // A first page linking to the menu, plus one chapter page.
            Assert.Equal(2, menu.MenuList.Count);
            MenuTrack page = menu.MenuList[1];
            Assert.Equal(12, page.TrackList.Count);
            Assert.All(page.TrackList, track =>
            {
                // Each thumbnail is cut from the red background and has the same size as its
                // button.
                Assert.Equal(Color.Red.ToArgb(), ((Bitmap)track.Thumbnail).GetPixel(1, 1).ToArgb());
                Assert.Equal(track.Thumbnail.Size, track.Bounds.Size);
                Assert.NotNull(track.DldMenuTrack);
            });
            Assert.All(page.TrackList.Skip(10), track => Assert.Equal(DvrTrackType.First, track.TrackType));
            Assert.Equal(new[] { 500, 525 }, page.TrackList.Skip(10).Select(track => track.JumpFrame));
            Assert.Equal(LinkType.Menu, menu.MenuList[0].TrackList[0].LinkedType);

            Assert.True(new FileInfo(Menus("Trip.ts", "Trip.ts.mpg")).Length > 0);
            Assert.EndsWith("\\Menus\\Trip.ts\\Trip.ts.mpg", page.VideoFile);
            DiskMenu layout = Read(Menus("Trip.ts", ProjectConstants.ProjectMenuXml));
            Assert.Equal(12, layout.MenuList.Single().TrackList.Count(track => track.DldMenuTrack != null));
            // Separators are normalised so the comparison works on any platform.
            Assert.Equal(Menus("Trip.ts", ProjectConstants.ProjectMenuXml), ProjectManager.Current.ProjectMenus.Single().LayoutFile.Replace('\\', Path.DirectorySeparatorChar));
        }

        [Fact]
        public void AGridLargerThanTheChapterCountMakesSeveralPagesEachWithItsChapterSpan()
        {
            ProjectManager.New(Name);
            DiskMenu menu = LayoutManager.CreateAutomaticChapterMenu("Trip.ts", 4, 3, 0, 0, 6, Picture(Folder, Color.Red), 0, Chapters);

            // Pages of ten chapters and two navigation buttons: page 1 (its layout only), 2 and 3.
            Assert.Equal(3, menu.MenuList.Count);
            // One folder per page, sorted by name so the order is fixed.
            Assert.Equal(new[] { "TripC1.ts", "TripC2.ts", "TripC3.ts" }, Directory.GetDirectories(Menus()).Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal(3, ProjectManager.Current.ProjectMenus.Count);
            Assert.False(File.Exists(Menus("TripC1.ts", "TripC1.ts.mpg")));
            Assert.True(File.Exists(Menus("TripC2.ts", "TripC2.ts.mpg")) && File.Exists(Menus("TripC3.ts", "TripC3.ts.mpg")));
            // The first page spans the ten chapters starting at 0, 10, …, 90.
            Assert.Equal("Chapter starts from: 0\n and ends to: 90", Read(Menus("TripC1.ts", ProjectConstants.ProjectMenuXml)).Name);
            Assert.StartsWith("Chapter starts from: 100\n", Read(Menus("TripC2.ts", ProjectConstants.ProjectMenuXml)).Name);
            Assert.Equal(new[] { 11, 21 }, menu.MenuList[0].TrackList.Take(2).Select(track => track.LinkedTarget));
            // The first ten tracks of each later page carry no label track.
            Assert.All(menu.MenuList.Skip(1).SelectMany(page => page.TrackList.Take(10)), track => Assert.Null(track.DldMenuTrack));
        }

        [Fact]
        public void OneChapterGetsTheEmptyTemplateAndNoFiles()
        {
            ProjectManager.New(Name);
            // A chapter count of 1 gives a single template page whose 16 thumbnails are
            // transparent, and no Menus folder is created.
            MenuTrack page = Assert.Single(LayoutManager.CreateAutomaticChapterMenu("Trip.ts", 4, 3, 0, 0, 1, Picture(Folder, Color.Red), 1, Chapters).MenuList);
            Assert.Equal("empty menu template", page.Description);
            Assert.Equal(16, page.TrackList.Count);
            Assert.All(page.TrackList, track => Assert.True(track.DldMenuTrack == null && ((Bitmap)track.Thumbnail).GetPixel(1, 1).A == 0));
            Assert.False(Directory.Exists(Menus()));
        }

        [Fact]
        public void ASavedLayoutIsSetBackWithItsBackgroundRenderedAndThumbnailsTakenFromIt()
        {
            ProjectManager.New(Name);
            DiskMenu menu = LayoutManager.CreateAutomaticMainMenu("Main", 0, 1);
            menu.Name = "Main";
            menu.BackgroundImage = Image.FromFile(Picture(Folder, Color.Blue));
            LayoutManager.SaveMenuLayout(menu);

            DiskMenu set = LayoutManager.SetLayoutToMenu(null, "Main");
            // The restored menu serialises to the same XML as the saved one.
            Assert.Equal(Xml(menu), Xml(set));
            Assert.True(File.Exists(Menus("Main", "Main.mpg")));
            // Near is used instead of exact equality because the background is read back after
            // rendering.
            Assert.True(Near(Color.Blue, ((Bitmap)set.BackgroundImage).GetPixel(1, 1)));
            Assert.All(set.MenuList[0].TrackList.Take(8), track => Assert.True(Near(Color.Blue, ((Bitmap)track.Thumbnail).GetPixel(2, 2))));
            // Saving and then restoring registers the layout only once.
            Assert.Single(ProjectManager.Current.ProjectMenus);
        }
    }
}
