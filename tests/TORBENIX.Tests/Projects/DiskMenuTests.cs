/*
 * Tests disk menus end to end. A helper builds a menu with one element of each kind and two links,
 * and the tests save, load, clone and template it, list it in the main window, query the link
 * converters and check stream dependencies. Menus are compared by their XmlSerializer text, so any
 * serialised field that differs fails the comparison. Pictures are solid 32×32 bitmaps, so a
 * single pixel tells which image was drawn or loaded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using Xunit;

namespace TORBENIX.Tests.Projects
{
    [Collection("Projects")]
    public class DiskMenuTests : ProjectsTestBase
    {
        /// <summary>A menu with a text, an image, a cover and two buttons, linked to a title and to a chapter.</summary>
        private DiskMenu Menu(string name)
        {
            // FocusColor has alpha 200, so the XML comparisons also cover a colour that is not
            // opaque.
            DiskMenu menu = new DiskMenu { Name = name, AspectRatio = AspectRatio.Ar16x9, Size = new Size(720, 576), FocusColor = Color.FromArgb(200, 10, 20, 30),
                JumpBack = true, AudioFile = "music.mp2", BackgroundImage = Picture(Color.Blue) };
            menu.SetAudioLength("00:00:30");
            menu.LayoutNameItems.Add(new LanguageItem("deu", "Hauptmenü"));
            string file = Path.Combine(Folder, "red.png");
            // The image and cover elements refer to this file by path, so it is written before
            // they are added.
            Picture(Color.Red).Save(file, ImageFormat.Png);
            menu.Elements.Add(new TextElement(menu) { Text = "Play\nall", Font = new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold), TextColor = Color.White,
                Alignment = StringAlignment.Center, Shadow = true, Bounds = new Rectangle(10, 10, 200, 40) });
            menu.Elements.Add(new ImageElement(menu) { ImageFile = file, StretchMode = ImageStretchMode.FitAll, AspectRatio = ImageAspectRatio.AR_4_3, Bounds = new Rectangle(300, 100, 64, 32) });
            menu.Elements.Add(new CoverElement(menu) { ImageFile = file, ShadowColor = Color.Gray, Bounds = new Rectangle(400, 100, 32, 32) });
            // Element 3 is a button linked to title index 1; element 4 is a text linked to the
            // same title at chapter index 1 and is drawn only when highlighted.
            menu.Elements.Add(new ButtonElement(menu) { ID = 1, LinkedType = LinkType.Title, LinkedTarget = 1, Bounds = new Rectangle(10, 300, 100, 30) });
            menu.Elements.Add(new TextElement(menu) { ID = 2, Text = "Chapter 2", LinkedType = LinkType.Title, LinkedTarget = 1, LinkedChapter = 1, RenderOnlyHighlight = true });
            return menu;
        }

        private static Bitmap Picture(Color color)
        {
            Bitmap picture = new Bitmap(32, 32, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(picture))
                g.Clear(color);
            return picture;
        }

        private static string MenuXml(DiskMenu menu)
        {
            StringWriter writer = new StringWriter();
            // Serialising both menus to text gives a deep equality check over every serialised
            // property.
            new System.Xml.Serialization.XmlSerializer(typeof(DiskMenu)).Serialize(writer, menu);
            return writer.ToString();
        }

        /// <summary>
        /// Compares colours as ARGB integers, because Color equality also compares names and
        /// known-colour state.
        /// </summary>
        private static int Pixel(Image image, int x, int y) => ((Bitmap)image).GetPixel(x, y).ToArgb();

        [Fact]
        public void AMenuIsSavedLoadedBackEqualAndSavedAsATemplate()
        {
            ProjectManager.New(Name);
            DiskMenu menu = Menu("Main/1");
            // The slash in "Main/1" does not reach the path: both the folder and the file are
            // named Main1.
            menu.Save();
            Assert.Equal(Path.Combine(DVR.Basics.Paths.ProjectRoot, Name, "Menus", "Main1", "Main1.xml"), menu.XmlPath);
            // (330, 110) lies inside the red image element at (300, 100, 64, 32).
            Assert.Equal(Color.Red.ToArgb(), Pixel(menu.PreviewImage, 330, 110));
            // (5, 5) lies outside every element and reads 0, fully transparent, so the preview
            // leaves out the blue background.
            Assert.Equal(0, Pixel(menu.PreviewImage, 5, 5));

            DiskMenu read = DiskMenu.Load(Name, "Main1.xml");
            // Loading rebuilds everything that was serialised and points each element's Menu back
            // at the loaded menu.
            Assert.Equal(MenuXml(menu), MenuXml(read));
            Assert.All(read.Elements, element => Assert.Same(read, element.Menu));
            Assert.Equal(Color.Blue.ToArgb(), Pixel(read.BackgroundImage, 5, 5));
            Assert.Equal(Color.Red.ToArgb(), Pixel(((CoverElement)read.Elements[2]).Image, 5, 5));
            Assert.Equal("Play\nall", ((TextElement)read.Elements[0]).Text);
            Assert.Equal(Color.Gray, ((CoverElement)read.Elements[2]).ShadowColor);
            Assert.Equal(1, ((ButtonElement)read.Elements[4]).LinkedChapter);
            // A menu file that does not exist loads as null rather than throwing.
            Assert.Null(DiskMenu.Load(Name, "Other.xml"));

            string template = Path.Combine(DiskMenu.TemplateRoot, Name);
            try
            {
                // The saved template takes the template's name and has its background image
                // written beside its XML, while the menu itself keeps its own name.
                menu.SaveAsTemplate(Name);
                DiskMenu saved = (DiskMenu)DVR.Basics.XmlSerializer.LoadData(Path.Combine(template, Name + ".xml"), typeof(DiskMenu), null);
                Assert.Equal(Name, saved.Name);
                Assert.Equal(Color.Blue.ToArgb(), Pixel(Image.FromFile(Path.Combine(template, saved.BackgroundImageFile)), 5, 5));
                // The name is set back so that the rest of the XML has to match the original.
                saved.Name = menu.Name;
                Assert.Equal(MenuXml(menu), MenuXml(saved));
                Assert.Equal("Main/1", menu.Name);
            }
            finally
            {
                // The template folder is removed even when an assertion fails, so later runs start
                // without it.
                Directory.Delete(template, true);
            }
        }

        [Fact]
        public void TheMainWindowListsTheMenusOfAProjectSavedAndLoaded()
        {
            using (MainWindow window = new MainWindow())
            {
                window.NewProject(Name);
                DiskMenu menu = Menu("Main");
                ProjectManager.Current.GetDiskMenus().Add(menu);
                window.SaveProject(null);
                ProjectManager.Close();
                // Closing the project empties the workspace's menu list.
                Assert.Empty(window.WorkspaceView.MenusList.Items);

                // Reopening the project reads the menu back equal to the one saved.
                window.OpenProject(Name);
                DiskMenu read = ProjectManager.Current.GetDiskMenus().Single();
                Assert.Equal(MenuXml(menu), MenuXml(read));
                window.WorkspaceView.MenusList.SelectedIndex = 0;
                Assert.Same(read, Context.Menu);
                window.SaveProject(null);
                // Saving again keeps the same loaded menu instance selected.
                Assert.Same(read, window.WorkspaceView.SelectedMenu);
            }
        }

        /// <summary>The property grid's context: the element being edited.</summary>
        private class Edited : ITypeDescriptorContext
        {
            /// <summary>
            /// The converters use only Instance here, to reach the element being edited; the other
            /// members return null or do nothing, and OnComponentChanging returns true so that
            /// changes go ahead.
            /// </summary>
            public Edited(object instance) { Instance = instance; }
            public object Instance { get; }
            public IContainer Container => null;
            public PropertyDescriptor PropertyDescriptor => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
            public object GetService(Type serviceType) => null;
        }

        [Fact]
        public void TheLinkConvertersListTheProjectsTitlesMenusTracksAndChaptersAndConvertBack()
        {
            Project project = ProjectManager.New(Name);
            project.VideoTracks.Add(Recording("a.ts", 0x100));
            project.VideoTracks.Add(Recording("b.ts", 0x200));
            project.VideoTracks[1].ChapterList.Add(new Chapter(500, Seconds(30)) { Name = "Two" });
            // recordings read from .ts files have no name: the file's name stands for it
            project.VideoTracks.ForEach(track => track.Name = null);
            DiskMenu main = Menu("Main");
            project.GetDiskMenus().Add(main);
            project.GetDiskMenus().Add(new DiskMenu { Name = "Extras" });
            ButtonElement button = new ButtonElement(main) { LinkedType = LinkType.Title, LinkedTarget = 1 };
            Edited context = new Edited(button);
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(button);
            // Both converters read the button's LinkedType through the context, so their values
            // change as the type changes below.
            TypeConverter target = properties["LinkedTarget"].Converter, chapter = properties["LinkedChapter"].Converter;
            // Turns each converter's standard values, which are ints, into the strings the grid
            // shows.
            Func<TypeConverter, string[]> values = converter => converter.GetStandardValues(context).Cast<int>().Select(n => converter.ConvertToString(context, n)).ToArray();

            Assert.Equal(new[] { "a.ts", "b.ts" }, values(target));
            // A display name converts back to its zero-based index.
            Assert.Equal(1, target.ConvertFromString(context, "b.ts"));
            // Chapters at 5 s and 30 s, from the title's start at 1 s, with the cut from 10 s to 20 s taken out.
            Assert.Equal(new[] { "1 - 00:00:04", "2 - 00:00:19" }, values(chapter));
            // Worked through: 5 − 1 = 4 s, and 30 − 1 − (20 − 10) = 19 s; the second entry
            // converts back to chapter index 1.
            Assert.Equal(1, chapter.ConvertFromString(context, "2 - 00:00:19"));
            // Indexes are shown one-based, so target 1 reads as Title 2 and the chapter, never set
            // on this button, reads as Chapter 1.
            Assert.Equal("Title 2, Chapter 1", button.Link.ToString());

            button.LinkedType = LinkType.Menu;
            // Menu links list the project's menus in order, and a menu offers no chapters.
            Assert.Equal(new[] { "Main", "Extras" }, values(target));
            Assert.Empty(values(chapter));
            button.LinkedType = LinkType.Audio;
            // Audio links list streams by language with their format, and subtitle links by
            // language alone.
            Assert.Equal(new[] { "Deutsch (AC3)", "English (MPEG)" }, values(target));
            Assert.Equal(1, target.ConvertFromString(context, "English (MPEG)"));
            button.LinkedType = LinkType.Subtitle;
            Assert.Equal(new[] { "Deutsch" }, values(target));
            // A plain number is accepted as well as a display name.
            Assert.Equal(0, target.ConvertFromString(context, "0"));
        }

        [Fact]
        public void AMenuNeedsTheAudioAndSubtitleStreamsItsButtonsLinkTo()
        {
            Project project = ProjectManager.New(Name);
            DiskMenu menu = Menu("Setup");
            // Links to titles need no streams, so the helper's menu passes even in a project with
            // no recordings.
            Assert.True(menu.AllMenuDependencyAvailable());
            menu.Elements.Add(new ButtonElement(menu) { LinkedType = LinkType.Audio, LinkedTarget = 1 });
            menu.Elements.Add(new ButtonElement(menu) { LinkedType = LinkType.Subtitle, LinkedTarget = 0 });
            // Audio 1 and subtitle 0 are missing while the project has no recordings.
            Assert.False(menu.AllMenuDependencyAvailable());
            project.VideoTracks.Add(Recording("a.ts", 0x100));
            // Adding a.ts supplies both of these streams.
            Assert.True(menu.AllMenuDependencyAvailable());
            ((ButtonElement)menu.Elements[6]).LinkedTarget = 1;
            // Subtitle index 1 is not available from a.ts, so the menu fails again; Elements[6] is
            // the subtitle button added above.
            Assert.False(menu.AllMenuDependencyAvailable());
        }

        [Fact]
        public void CloneIsDeepAndBitmapsAreCopiedInTheirFormat()
        {
            DiskMenu menu = Menu("Main");
            string xml = MenuXml(menu);
            DiskMenu copy = (DiskMenu)menu.Clone();
            Assert.Equal(xml, MenuXml(copy));
            // Cloning points each copied element's Menu at the copy.
            Assert.All(copy.Elements, element => Assert.Same(copy, element.Menu));

            ((TextElement)copy.Elements[0]).Text = "Other";
            ((ButtonElement)copy.Elements[3]).LinkedChapter = 4;
            ((CoverElement)copy.Elements[2]).LinkedTarget = 3;
            ((Bitmap)((ImageElement)copy.Elements[1]).Image).SetPixel(0, 0, Color.Green);
            ((Bitmap)copy.BackgroundImage).SetPixel(0, 0, Color.Green);
            copy.LayoutNameItems[0].Text = "Other";
            // Changing the copy's texts, links, bitmaps and layout names leaves the original's XML
            // and background pixels as they were, so the clone shares none of them.
            Assert.Equal(xml, MenuXml(menu));
            Assert.Equal(Color.Blue.ToArgb(), Pixel(menu.BackgroundImage, 0, 0));

            // CopyBitmap gives a 24-bit RGB copy and CopyBitmap32 a 32-bit ARGB one; both keep the
            // pixels, which are checked at the far corner.
            Image copy24 = DiskMenu.CopyBitmap(menu.BackgroundImage), copy32 = DiskMenu.CopyBitmap32(copy24);
            Assert.Equal(PixelFormat.Format24bppRgb, copy24.PixelFormat);
            Assert.Equal(PixelFormat.Format32bppArgb, copy32.PixelFormat);
            Assert.Equal(Color.Blue.ToArgb(), Pixel(copy24, 31, 31));
            Assert.Equal(Color.Blue.ToArgb(), Pixel(copy32, 31, 31));
        }
    }
}
