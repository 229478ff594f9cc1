/*
 * Tests the authoring of recordings into disc folders: the XML script written by ScriptHelperDVD,
 * AuthoringManager.AuthorDVD with its Prepare and Author steps, cancelling, the out-of-disk-space
 * event, progress sent across threads, and the FinalizeVtForm wizard for DVD and BD. The
 * constructor points the static DVDAuthor.OutputDir into the test's own Folder and Dispose puts it
 * back, so every expected path is built by Disc() as OutputDir/Name/…. Tests that use
 * TwoRecordings need an ffmpeg executable that Process.Start can find. The class is in the xUnit
 * "Projects" collection, so its tests do not run in parallel with the other tests of that
 * collection.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Authoringware;
using DVR.Function;
using TORBENIX.Authoring;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Projects.Settings;
using TORBENIX.Tests.Projects;
using Xunit;

namespace TORBENIX.Tests.Authoring
{
    /// <summary>Authoring through AuthoringManager and the native stand-ins (stubs/AuthoringNative) into a private output folder.</summary>
    [Collection("Projects")]
    public class AuthoringTests : ProjectsTestBase
    {
        /// <summary>
        /// Kept so that Dispose can restore the shared static output folder. Without this, later
        /// tests would keep writing into this test's folder.
        /// </summary>
        private readonly string savedOutput = DVDAuthor.OutputDir;

        public AuthoringTests() { DVDAuthor.OutputDir = Path.Combine(Folder, "Output"); }

        public override void Dispose()
        {
            DVDAuthor.OutputDir = savedOutput;
            base.Dispose();
        }

        /// <summary>
        /// A path inside the disc folder that authoring writes to: OutputDir, then Name, then the
        /// given parts. Disc() alone is the disc folder itself, and Disc("VIDEO_TS",
        /// "VIDEO_TS.IFO") is a file in it.
        /// </summary>
        private string Disc(params string[] path) => Path.Combine(new[] { DVDAuthor.OutputDir, Name }.Concat(path).ToArray());

        /// <summary>A menu of buttons: each (link type, target, chapter) one, 100 pixels apart.</summary>
        private static DiskMenu Menu(string name, params (LinkType, int, int)[] links)
        {
            DiskMenu menu = DiskMenu.Create();
            menu.Name = name;
            // Elements.Count is read before each Add, so the left edge of the nth button (counted
            // from 0) is 50 + 100·n, giving 50, 150, 250 and so on. Every button is at y 400, 90
            // wide and 40 high, which the script test checks as the corners 50,400 to 140,440.
            foreach (var (type, target, chapter) in links)
                menu.Elements.Add(new TextElement(menu) { Bounds = new Rectangle(50 + 100 * menu.Elements.Count, 400, 90, 40), Link = new Link(type, target) { Chapter = chapter } });
            return menu;
        }

        /// <summary>
        /// An open project, saved, of two-second recordings made by ffmpeg (MPEG-2 720x576, MP2
        /// audio "deu"): the first with a chapter at 1 s and a cut from 0.2 to 0.6 s, and a chapter menu.
        /// </summary>
        internal static Project TwoRecordings(string name, string folder)
        {
            ProjectManager.New(name);
            string[] files = { Path.Combine(folder, "a.ts"), Path.Combine(folder, "b.ts") };
            // ffmpeg runs once for each file and is waited for, so both files exist before
            // AddVideoTracks reads them. The -y option overwrites a file left behind by an earlier
            // run, and -t 2 limits the output to two seconds.
            foreach (string file in files)
                using (Process ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y -f lavfi -i testsrc=size=720x576:rate=25 -f lavfi -i sine=sample_rate=48000 -t 2 "
                    + "-c:v mpeg2video -c:a mp2 -metadata:s:a:0 language=deu \"" + file + "\"") { UseShellExecute = false }))
                    ffmpeg.WaitForExit();
            Project project = ProjectManager.Current;
            project.VideoTracks.AddRange(ProjectManager.AddVideoTracks(files));
            VideoTrack first = project.VideoTracks[0];
            // Chapter and cut times are given relative to the track's FirstPts, so they fall at
            // the same place in the recording whatever its first timestamp is.
            first.ChapterList.Add(new Chapter(0, first.FirstPts + Seconds(1)));
            first.CutList.Add(new CutArea(first.FirstPts + Seconds(0.2), first.FirstPts + Seconds(0.6)));
            project.GetDiskMenus().Add(Menu("Chapters", (LinkType.Title, 0, 0), (LinkType.Title, 1, 0), (LinkType.Title, 0, 0)));
            // Saving matters here: the wizard test expects the Author button to be enabled only
            // for a project that has been saved under its name.
            ProjectManager.Save();
            return project;
        }

        [Fact]
        public void TheScriptHoldsTheTitlesWithNetChaptersTheStreamsAndTheMenuButtons()
        {
            Project project = ProjectManager.New(Name);
            project.VideoTracks.Add(Recording("a.ts", 0x101));
            project.VideoTracks.Add(Recording("b.ts", 0x201));
            // The subtitle's three-letter code "fra" must come back as the two-letter "fr" in the
            // script's subpicture element.
            project.VideoTracks[0].OtherTracks.Add(new SubtitleTrack { PID = 0x104, TrackType = TrackType.DvbSubtitle, LanguageCode = "fra" });
            // This menu has five links, but the page is expected to hold only four button
            // commands; the Empty link makes no button.
            project.GetDiskMenus().Add(Menu("Main", (LinkType.Title, 0, 0), (LinkType.Title, 1, 0), (LinkType.Menu, 1, 0), (LinkType.Audio, 1, 0), (LinkType.Empty, 0, 0)));
            project.GetDiskMenus().Add(Menu("Second", (LinkType.Subtitle, 0, 0)));
            // The script and its work files go to a Work folder under the test folder. The DVD
            // destination, which is checked through the dest attribute, is the disc folder.
            ScriptHelperDVD script = new ScriptHelperDVD(Disc(), Path.Combine(Folder, "Work"));
            // Setup must succeed before CreateScript is called.
            Assert.True(script.Setup(project));
            script.CreateScript();

            XElement dvd = XElement.Load(script.ScriptFile);
            Assert.Equal(Disc(), (string)dvd.Attribute("dest"));
            Assert.Equal("jump titleset 1 menu;", (string)dvd.Element("vmgm").Element("fpc"));
            XElement titles = dvd.Element("titleset").Element("titles");
            Assert.Equal(new[] { "de", "en" }, titles.Elements("audio").Select(audio => (string)audio.Attribute("lang")));
            Assert.Equal("fr", (string)titles.Element("subpicture").Attribute("lang"));
            Assert.Equal(new[] { script.TitleFile(0), script.TitleFile(1) }, titles.Elements("pgc").Select(pgc => (string)pgc.Element("vob").Attribute("file")));
            // the chapter at 5 s of a recording from 1 s, its cut after it
            Assert.Equal("0:00:00.000,0:00:04.000", (string)titles.Element("pgc").Element("vob").Attribute("chapters"));
            Assert.All(titles.Elements("pgc"), pgc => Assert.Equal("call menu;", (string)pgc.Element("post")));

            // Each disk menu becomes one pgc under the titleset's menus, in list order, and only
            // the first one carries entry="root".
            XElement[] pages = dvd.Element("titleset").Element("menus").Elements("pgc").ToArray();
            Assert.Equal(2, pages.Length);
            Assert.Equal("root", (string)pages[0].Attribute("entry"));
            // Link targets are zero-based and the commands are one-based: Title 0 becomes title 1,
            // and Menu 1 becomes menu 2. The Audio button sets the stream and then jumps back to
            // its own page, menu 1.
            Assert.Equal(new[] { "jump title 1 chapter 2;", "jump title 2 chapter 2;", "jump menu 2;", "audio = 1; jump menu 1;" }, pages[0].Elements("button").Select(button => button.Value));
            Assert.Equal("subtitle = 64; jump menu 2;", pages[1].Element("button").Value);
            XElement first = pages[0].Element("button");
            Assert.Equal(new[] { 50, 400, 140, 440 }, new[] { "x0", "y0", "x1", "y1" }.Select(corner => (int)first.Attribute(corner)));
            XElement vob = pages[0].Element("vob");
            // The highlight image is read back. The pixel at (52, 420) lies inside the first
            // button, which spans 50–140 by 400–440, so it must be the menu's FocusColor made
            // fully opaque.
            Assert.True(new FileInfo((string)vob.Attribute("file")).Length > 0);
            using (Bitmap highlight = new Bitmap((string)vob.Attribute("highlight")))
                Assert.Equal(Color.FromArgb(255, project.GetDiskMenus()[0].FocusColor).ToArgb(), highlight.GetPixel(52, 420).ToArgb());
            // Done removes the script file, so ScriptFile must not be read after this call.
            script.Done();
            Assert.False(File.Exists(script.ScriptFile));
        }

        [Fact]
        public void PrepareAndAuthorMakeTheVideoTsAndAuthorAloneMakesItAgainFromThePreparedTitles()
        {
            Project project = TwoRecordings(Name, Folder);
            // last holds the most recent percentage reported. The handler is removed in the
            // finally block so that a failing run leaves no subscriber on the static event for
            // later tests.
            int last = -1;
            AuthoringManager.ProgressHandler progress = (sender, percent) => last = percent;
            AuthoringManager.Progress += progress;
            try
            {
                AuthoringManager.AuthorDVD(project, Steps.Prepare | Steps.Author, 0);
            }
            finally
            {
                AuthoringManager.Progress -= progress;
            }
            Assert.Equal(100, last);
            Assert.Equal(Disc(), AuthoringManager.OutputFolder);
            Assert.True(File.Exists(Disc("VIDEO_TS", "VIDEO_TS.IFO")) && File.Exists(Disc("VIDEO_TS", "VTS_01_0.VOB")) && File.Exists(Disc("VIDEO_TS", "VTS_01_1.VOB")));
            // Prepare leaves the titles in the project's Authoring folder as Title1.mpg,
            // Title2.mpg and so on, and the second run reuses them.
            string title = Path.Combine(project.BaseFolder, "Authoring", "Title1.mpg");
            Assert.True(File.Exists(title));

            // VIDEO_TS is deleted and Author is run alone. The title's write time must stay the
            // same, which shows the disc was rebuilt from the prepared title and Prepare did not
            // run again.
            Directory.Delete(Disc("VIDEO_TS"), true);
            DateTime prepared = File.GetLastWriteTimeUtc(title);
            AuthoringManager.AuthorDVD(project, Steps.Author, 0);
            Assert.True(File.Exists(Disc("VIDEO_TS", "VTS_01_1.VOB")));
            Assert.Equal(prepared, File.GetLastWriteTimeUtc(title));
            // The Author step leaves no DVD.xml behind in the Authoring folder.
            Assert.False(File.Exists(Path.Combine(project.BaseFolder, "Authoring", "DVD.xml")));
        }

        [Fact]
        public void ACancelStopsTheStepAndDeletesWhatItMade()
        {
            Project project = TwoRecordings(Name, Folder);
            // A first full run creates VIDEO_TS, so its absence after the cancel shows that the
            // cancelled step removed the folder.
            AuthoringManager.AuthorDVD(project, Steps.Prepare | Steps.Author, 0);
            Assert.True(Directory.Exists(Disc("VIDEO_TS")));
            // cancelled while the Author step makes the menus
            EventHandler cancel = (sender, e) => AuthoringManager.Cancelled = true;
            AuthoringManager.OpenProgress += cancel;
            try
            {
                AuthoringManager.AuthorDVD(project, Steps.Author | Steps.FAT32, 0);
            }
            finally
            {
                AuthoringManager.OpenProgress -= cancel;
            }
            // Cancelled stays set after AuthorDVD returns, and CurrentFunction still names the
            // step that was stopped.
            Assert.True(AuthoringManager.Cancelled);
            Assert.Equal("Author", AuthoringManager.CurrentFunction.Name);
            Assert.False(Directory.Exists(Disc("VIDEO_TS")));
            // The prepared titles from the earlier run are kept; only the cancelled step's output
            // is removed.
            Assert.True(File.Exists(Path.Combine(project.BaseFolder, "Authoring", "Title2.mpg")));
        }

        [Fact]
        public void RecordingsLargerThanTheFreeSpaceRaiseOutOfDiskspaceAndMakeNothing()
        {
            Project project = ProjectManager.New(Name);
            project.VideoTracks.Add(Recording("a.ts", 0x101));
            // A size so large that no free disk space can hold it.
            project.VideoTracks[0].Size = long.MaxValue / 2;
            object full = null;
            EventHandler handler = (sender, e) => full = sender;
            AuthoringManager.OutOfDiskspace += handler;
            try
            {
                AuthoringManager.AuthorDVD(project, Steps.Prepare | Steps.Author, 0);
            }
            finally
            {
                AuthoringManager.OutOfDiskspace -= handler;
            }
            // The event's sender is the project's VideoTracks list, and the disc folder is never
            // created.
            Assert.Same(project.VideoTracks, full);
            Assert.False(Directory.Exists(Disc()));
        }

        [Fact]
        public void TheNativeLibraryPostsItsProgressToTheControlsWindow()
        {
            Project project = TwoRecordings(Name, Folder);
            // Only Prepare runs here, which provides the titles that the script then takes from
            // the project's Authoring folder.
            AuthoringManager.AuthorDVD(project, Steps.Prepare, 0);
            ScriptHelperDVD script = new ScriptHelperDVD(Disc(), Path.Combine(project.BaseFolder, "Authoring"));
            script.Setup(project);
            // The control is created but not kept. Per the test's name, its window is what
            // receives the progress the loop below waits for.
            new AuthoringProgressControl();
            AuthoringManager.CurrentFunction = new FunctionBase("Author");
            // Run works on a worker thread while this thread pumps messages with DoEvents, so
            // posted progress can be delivered. The loop stops when Progress reaches 100 or after
            // 20 seconds, polling every 10 ms.
            Thread worker = new Thread(() => script.Run());
            worker.Start();
            for (DateTime end = DateTime.Now.AddSeconds(20); AuthoringManager.CurrentFunction.Progress < 100 && DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
            worker.Join();
            Assert.Equal(100, AuthoringManager.CurrentFunction.Progress);
        }

        [Fact]
        public void TheWizardAuthorsABdProjectIntoTheBdmvFolderWithTheRecordingsAsBdavStreams()
        {
            // DiscFromat is used as it is named. The project is switched to BD after it was saved
            // and before the wizard opens.
            TwoRecordings(Name, Folder).DiscFromat = Project.DiscType.BD;
            using (FinalizeVtForm wizard = new FinalizeVtForm())
            {
                wizard.Show();
                Application.DoEvents();
                // Show followed by one DoEvents lets the form create its controls. The Author
                // button is then found by its text among all nested controls and clicked, and
                // authoring has finished before the assertions below run.
                All(wizard).OfType<Button>().Single(button => button.Text == "Author").PerformClick();
            }
            string[] streams = Directory.GetFiles(Disc("BDMV", "STREAM")).OrderBy(file => file).ToArray();
            Assert.Equal(new[] { "00001.m2ts", "00002.m2ts" }, streams.Select(Path.GetFileName));
            byte[] data = File.ReadAllBytes(streams[0]);
            // BDAV packets are 192 bytes: a 4-byte header followed by the 188-byte transport
            // packet. The first sync byte 0x47 is therefore at offset 4 and the next at 4 + 192 =
            // 196.
            Assert.True(data.Length % 192 == 0 && data[4] == 0x47 && data[196] == 0x47);
            Assert.True(Directory.Exists(Disc("BDMV", "PLAYLIST")) && Directory.Exists(Disc("CERTIFICATE")));
        }

        [Fact]
        public void TheFinalizeWizardAuthorsASavedProjectWithItsProgress()
        {
            Project project = TwoRecordings(Name, Folder);
            using (FinalizeVtForm wizard = new FinalizeVtForm())
            {
                wizard.Show();
                Application.DoEvents();
                Control[] controls = All(wizard).ToArray();
                Button author = controls.OfType<Button>().Single(button => button.Text == "Author");
                // Author is enabled before the click and disabled after it, and in between every
                // progress bar reaches 100 and a label names the disc folder.
                Assert.True(author.Enabled);
                author.PerformClick();
                Assert.All(controls.OfType<ProgressBar>(), bar => Assert.Equal(100, bar.Value));
                Assert.Contains(controls, control => control is Label && control.Text == "The disc is ready in " + Disc());
                Assert.True(File.Exists(Disc("VIDEO_TS", "VIDEO_TS.IFO")));
                Assert.False(author.Enabled);
            }
            // a project not saved under its name can't be finalized
            ProjectManager.New(Name + " 2");
            using (FinalizeVtForm wizard = new FinalizeVtForm())
            {
                wizard.Show();
                Application.DoEvents();
                Assert.False(All(wizard).OfType<Button>().Single(button => button.Text == "Author").Enabled);
            }
        }

        /// <summary>
        /// Walks the control tree depth first, yielding each control before its children, so
        /// controls inside panels or other containers are found too.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(control => new[] { control }.Concat(All(control)));
    }
}
