/*
 * The DVD authoring script for dvdlibx.dll (stubs/AuthoringNative/dvdlibx.c): a dvdauthor project
 * whose menu pages also carry their buttons' areas (x0 y0 x1 y1, in the 720x576 frame) and, on the
 * page's vob, the images of the buttons' highlight and select (spumux takes those). Titleset 1
 * holds the project's recordings as titles (Title1.mpg, ... prepared in the work folder), each with
 * its chapters net of the cuts, the first recording's audio and DVB subtitle streams, and the
 * menus: each page of each project menu (a laid-out menu's MenuList, else the menu itself) one PGC,
 * in order. The script (DVD.xml) and the menus' files (Menus) go into the work folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using Authoringware;
using DVR.Conversion;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskConfiguration;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Support;

namespace TORBENIX.Authoring
{
    public class ScriptHelperDVD : ScriptHelperBase
    {
        private enum TrackKind
        {
            Chapter,
            Audio,
            Subtitle
        }

        const int ERROR_CANCELLED = 11;
        const int USER_NEW = 12;
        const int USER_LOAD = 13;
        const int USER_ERASE = 14;
        const int USER_BURN = 15;
        private string imagePath;
        private MemoryStream ms;
        //xml offsets
        private List<long> pgcOffset = new List<long>();
        private List<long> vobOffset = new List<long>();
        private List<long> pgOffset = new List<long>();
        private readonly string outputDirectory, workDirectory;
        private Project project;
        private string format;
        /// <summary>The PGC number of the menu page being written.</summary>
        private long page;

        /// <param name="outputDirectory">The disc folder dvdauthor makes VIDEO_TS in.</param>
        /// <param name="workDirectory">The work folder: prepared titles, script, menus.</param>
        public ScriptHelperDVD(string outputDirectory, string workDirectory)
        {
            this.outputDirectory = outputDirectory;
            this.workDirectory = workDirectory;
            imagePath = Path.Combine(workDirectory, "Menus");
        }

        /// <summary>The prepared title (MPEG-2 program stream) of the project's recording at that index.</summary>
        public string TitleFile(int index)
        {
            return Path.Combine(workDirectory, "Title" + (index + 1) + ".mpg");
        }

        public string ScriptFile
        {
            get { return Path.Combine(workDirectory, "DVD.xml"); }
        }

        // the menus' first PGC numbers (less one) in pgcOffset
        public override bool Setup(Project project)
        {
            this.project = project;
            format = project.GlobalFps == 25 || project.GlobalFps == 50 ? "pal" : "ntsc";
            pgcOffset.Clear();
            long pages = 0;
            foreach (DiskMenu menu in project.GetDiskMenus())
            {
                pgcOffset.Add(pages);
                pages += Math.Max(1, menu.MenuList.Count);
            }
            return project.VideoTracks.Count > 0;
        }

        // as many streams of the kind as a DVD title takes
        private int SortStreams(int compressSize, int streamCount, TrackKind type)
        {
            return Math.Min(streamCount, type == TrackKind.Chapter ? 99 : type == TrackKind.Audio ? 8 : 32);
        }
        public override bool Abort()
        {
            Author.fuAbort_VB();
            return true;
        }
        public override bool Run()
        {
            CreateScript();
            if (Directory.Exists(Path.Combine(outputDirectory, "VIDEO_TS")))
                Directory.Delete(Path.Combine(outputDirectory, "VIDEO_TS"), true);
            if (AuthoringManager.Cancelled)
                return false;
            Author.fuAuthor_Script_VB(AuthoringProgressControl.Instance.GetHandle, ScriptFile);
            return !AuthoringManager.Cancelled && File.Exists(Path.Combine(outputDirectory, "VIDEO_TS", "VIDEO_TS.IFO"));
        }
        public override bool Done()
        {
            ms?.Dispose();
            ms = null;
            if (Directory.Exists(imagePath))
                Directory.Delete(imagePath, true);
            File.Delete(ScriptFile);
            return true;
        }
        public bool CreateScript()
        {
            ms = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(ms, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("dvdauthor");
                writer.WriteAttributeString("dest", outputDirectory);
                WriteMenuScript(writer);
                writer.WriteStartElement("titleset");
                CreateMenusScript(writer);
                WriteVobsScript(writer, 0);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            Directory.CreateDirectory(workDirectory);
            File.WriteAllBytes(ScriptFile, ms.ToArray());
            return true;
        }

        // the titleset's menus: each page's buttons, and its background with the buttons' images
        public void CreateMenusScript(XmlWriter writer)
        {
            if (project.GetDiskMenus().Count == 0)
                return;
            Directory.CreateDirectory(imagePath);
            WriteRawImages();
            writer.WriteStartElement("menus");
            WriteVideo(writer, "pal", "4:3");
            for (int n = 0; n < project.GetDiskMenus().Count; n++)
                WriteMenu(writer, project.GetDiskMenus()[n], n);
            writer.WriteEndElement();
        }
        // the disc's start: the first menu, else the first title
        private void WriteMenuScript(XmlWriter writer)
        {
            writer.WriteStartElement("vmgm");
            writer.WriteElementString("fpc", project.GetDiskMenus().Count > 0 ? "jump titleset 1 menu;" : "jump title 1;");
            writer.WriteStartElement("menus");
            WriteVideo(writer, format, null);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private static void WriteVideo(XmlWriter writer, string format, string aspect)
        {
            writer.WriteStartElement("video");
            writer.WriteAttributeString("format", format);
            if (aspect != null)
                writer.WriteAttributeString("aspect", aspect);
            writer.WriteEndElement();
        }

        private void WriteMenu(XmlWriter writer, DiskMenu menu, int menuIndex)
        {
            SizeF scale = Scale(menu);
            for (int n = 0; n < Math.Max(1, menu.MenuList.Count); n++)
            {
                page = pgcOffset[menuIndex] + n + 1;
                List<ButtonElement> buttons = Buttons(menu, n);
                writer.WriteStartElement("pgc");
                if (page == 1)
                    writer.WriteAttributeString("entry", "root");
                for (int b = 0; b < buttons.Count; b++)
                    WriteButton(writer, buttons[b], b + 1, (int)page, scale.Width, scale.Height, menu);
                writer.WriteStartElement("vob");
                writer.WriteAttributeString("file", Background(menu, n));
                writer.WriteAttributeString("pause", "inf");
                if (buttons.Count > 0)
                    WritePalGroup(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
                AuthoringManager.RaiseOpenProgress(AuthoringManager.CurrentFunction);
            }
        }

        // the page's buttons that lead somewhere (a DVD page holds 36)
        private List<ButtonElement> Buttons(DiskMenu menu, int index)
        {
            IEnumerable<ButtonElement> buttons = menu.MenuList.Count > 0 ? menu.MenuList[index].TrackList.Cast<ButtonElement>() : menu.Elements.OfType<ButtonElement>();
            return buttons.Where(button => button.Link != null && button.Link.Type != LinkType.Empty && !button.Bounds.IsEmpty
                && (button.Link.Type != LinkType.Title || button.Link.Target < project.VideoTracks.Count)).Take(36).ToList();
        }

        private static SizeF Scale(DiskMenu menu)
        {
            Size size = menu.Size.IsEmpty ? DiskConfig.Frame : menu.Size;
            return new SizeF(DiskConfig.Frame.Width / (float)size.Width, DiskConfig.Frame.Height / (float)size.Height);
        }

        // a page's rendered background (MenuTrack.VideoFile), else one made of its pictures
        private string Background(DiskMenu menu, int index)
        {
            MenuTrack track = menu.MenuList.Count > 0 ? menu.MenuList[index] : null;
            if (track?.VideoFile != null && File.Exists(VideoManager.Native(track.VideoFile)))
                return VideoManager.Native(track.VideoFile);
            string file = Path.Combine(imagePath, "Menu" + page + ".mpg");
            using (Bitmap picture = Picture(menu, index))
                VideoManager.CreateTempMenuBackground2W(0, 0, picture, file);
            return file;
        }

        /// <summary>A page drawn from the menu's pictures: its background, its preview and its buttons' thumbnails.</summary>
        internal static Bitmap Picture(DiskMenu menu, int index)
        {
            MenuTrack track = menu.MenuList.Count > 0 ? menu.MenuList[index] : null;
            Size size = menu.Size.IsEmpty ? DiskConfig.Frame : menu.Size;
            Bitmap picture = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.Clear(Color.Black);
                foreach (Image image in new[] { menu.BackgroundImage, menu.PreviewImage }.Where(image => image != null))
                    g.DrawImage(image, 0, 0, size.Width, size.Height);
                foreach (DiskTrack button in track?.TrackList.Where(button => button.Thumbnail != null) ?? new DiskTrack[0])
                    g.DrawImage(button.Thumbnail, button.Bounds);
            }
            return picture;
        }
        // button number id of the page whose PGC number is pgcNumber: its area scaled by scaleX and scaleY
        // into the frame, and its command from its link
        private void WriteButton(  XmlWriter writer, 
                                    ButtonElement button,
                                    int id,
                                    int pgcNumber, 
                                    float scaleX, 
                                    float scaleY, 
                                    DiskMenu menu)
        {
            Rectangle area = Area(button.Bounds, scaleX, scaleY);
            writer.WriteStartElement("button");
            writer.WriteAttributeString("name", "b" + id);
            writer.WriteAttributeString("x0", area.Left.ToString());
            writer.WriteAttributeString("y0", area.Top.ToString());
            writer.WriteAttributeString("x1", area.Right.ToString());
            writer.WriteAttributeString("y1", area.Bottom.ToString());
            Link link = button.Link;
            if (link.Type == LinkType.Title)
                writer.WriteString("jump title " + (link.Target + 1) + " chapter " + DiscChapter(project.VideoTracks[link.Target], link.Chapter) + ";");
            else if (link.Type == LinkType.Menu)
                writer.WriteString("jump menu " + MenuPage(link.Target, menu) + ";");
            else
                writer.WriteString((link.Type == LinkType.Audio ? "audio = " + link.Target : "subtitle = " + (link.Target + 64)) + "; jump menu " + pgcNumber + ";");
            writer.WriteEndElement();
        }

        // the area in the frame, within it, starting on an even line (subpictures are interlaced)
        private static Rectangle Area(Rectangle bounds, float scaleX, float scaleY)
        {
            return Rectangle.Intersect(Rectangle.FromLTRB((int)(bounds.Left * scaleX), (int)(bounds.Top * scaleY) & ~1, (int)(bounds.Right * scaleX), (int)(bounds.Bottom * scaleY)), new Rectangle(0, 0, DiskConfig.Frame.Width - 1, DiskConfig.Frame.Height - 1));
        }

        // A menu link's page: the project menu of that index; on a laid-out menu, a larger number is
        // a view of the same menu, numbered by the first chapter its page shows (LayoutManager:
        // startId + 1), a page showing two chapters fewer than its buttons.
        private long MenuPage(int target, DiskMenu menu)
        {
            MenuList menus = project.GetDiskMenus();
            if (target < menus.Count || menu.MenuList.Count == 0)
                return pgcOffset[Math.Min(target, menus.Count - 1)] + 1;
            int perPage = Math.Max(1, menu.MenuList[menu.MenuList.Count - 1].TrackList.Count - 2);
            return pgcOffset[menus.IndexOf(menu)] + Math.Min(menu.MenuList.Count - 1, (target - 1) / perPage) + 1;
        }

        // the images of the current page's buttons (WriteRawImages)
        private void WritePalGroup(XmlWriter writer)
        {
            writer.WriteAttributeString("highlight", Path.Combine(imagePath, "Menu" + page + "h.png"));
            writer.WriteAttributeString("select", Path.Combine(imagePath, "Menu" + page + "s.png"));
        }

        // each page's subpicture images, in the frame: its buttons framed in the menu's focus colour
        // (highlight) and in white (select), on transparent
        private void WriteRawImages()
        {
            MenuList menus = project.GetDiskMenus();
            for (int m = 0; m < menus.Count; m++)
                for (int n = 0; n < Math.Max(1, menus[m].MenuList.Count); n++)
                    foreach (bool select in new[] { false, true })
                        using (Bitmap image = new Bitmap(DiskConfig.Frame.Width, DiskConfig.Frame.Height))
                        {
                            using (Graphics g = Graphics.FromImage(image))
                            using (Pen pen = new Pen(select ? Color.White : Color.FromArgb(255, menus[m].FocusColor), 4))
                                foreach (ButtonElement button in Buttons(menus[m], n))
                                    g.DrawRectangle(pen, Rectangle.Inflate(Area(button.Bounds, Scale(menus[m]).Width, Scale(menus[m]).Height), -2, -2));
                            image.Save(Path.Combine(imagePath, "Menu" + (pgcOffset[m] + n + 1) + (select ? "s" : "h") + ".png"), ImageFormat.Png);
                        }
        }

        private long FindPicOffset(long timeStamp)
        {
            return 0;
        }

        // a title: its prepared file with its chapters; after it the menu, else the next title
        private void WriteVobScript(XmlWriter writer, VideoTrack track, int titleIndex)
        {
            writer.WriteStartElement("pgc");
            writer.WriteStartElement("vob");
            writer.WriteAttributeString("file", TitleFile(titleIndex));
            writer.WriteAttributeString("chapters", string.Join(",", Chapters(track).Select(seconds => TimeSpan.FromSeconds(seconds).ToString(@"h\:mm\:ss\.fff"))));
            writer.WriteEndElement();
            if (project.GetDiskMenus().Count > 0)
                writer.WriteElementString("post", "call menu;");
            else if (titleIndex + 1 < project.VideoTracks.Count)
                writer.WriteElementString("post", "jump title " + (titleIndex + 2) + ";");
            writer.WriteEndElement();
        }

        // The chapter starts on the disc, in seconds from the title's start net of the cuts, from 0.
        private List<double> Chapters(VideoTrack track)
        {
            List<double> starts = new[] { 0.0 }.Concat(track.ChapterList.Select(chapter => (track.CalcToNettoTimes(chapter.StartTime) - track.FirstPts).TotalMilliseconds / 1000)).Distinct().ToList();
            return starts.Take(SortStreams(0, starts.Count, TrackKind.Chapter)).ToList();
        }

        // the disc chapter of the track's chapter (1 for one it lacks)
        private int DiscChapter(VideoTrack track, int chapter)
        {
            return chapter < track.ChapterList.Count ? Math.Max(0, Chapters(track).IndexOf((track.CalcToNettoTimes(track.ChapterList[chapter].StartTime) - track.FirstPts).TotalMilliseconds / 1000)) + 1 : 1;
        }

        // the two-letter code dvdauthor takes for an ISO 639-2 one, or null
        private static string Language(string code)
        {
            return CultureInfo.GetCultures(CultureTypes.NeutralCultures).FirstOrDefault(culture => culture.ThreeLetterISOLanguageName == code)?.TwoLetterISOLanguageName;
        }

        // The titles from titleIndex on, with the first recording's streams (those every title carries).
        private int WriteVobsScript(XmlWriter writer, int titleIndex)
        {
            VideoTrack first = project.VideoTracks[0];
            writer.WriteStartElement("titles");
            WriteVideo(writer, format, first.AR == TORBENIX.Basics.AspectRatio.Ar16x9 ? "16:9" : "4:3");
            foreach (string element in new[] { "audio", "subpicture" })
            {
                List<string> codes = element == "audio" ? first.AudioTracks.Select(audio => audio.LanguageCode).ToList() : first.OtherTracks.OfType<SubtitleTrack>().Select(sub => sub.LanguageCode).ToList();
                foreach (string code in codes.Take(SortStreams(0, codes.Count, element == "audio" ? TrackKind.Audio : TrackKind.Subtitle)))
                {
                    writer.WriteStartElement(element);
                    if (Language(code) != null)
                        writer.WriteAttributeString("lang", Language(code));
                    writer.WriteEndElement();
                }
            }
            for (; titleIndex < project.VideoTracks.Count; titleIndex++)
                WriteVobScript(writer, project.VideoTracks[titleIndex], titleIndex);
            writer.WriteEndElement();
            return titleIndex;
        }
    }
}
