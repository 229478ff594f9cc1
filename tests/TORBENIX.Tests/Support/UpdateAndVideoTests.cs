/*
 * Drives the update check, the update download and the support video search through their real
 * forms and helpers, using the web services that WebServicesFixture supplies. The update members
 * are static, so each test first sets UpdateInfo or clears the cached update table before it acts.
 * Being in the WebServices collection, these tests do not run in parallel with the other tests of
 * that collection. Downloads go to a file under the application directory, and the expected bytes
 * are read from the fixture's data folder.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HS.Tools;
using TORBENIX.Services.SupportV04;
using TORBENIX.Support;
using TORBENIX.Tests.Services;
using Xunit;

namespace TORBENIX.Tests.Support
{
    /// <summary>The update check and download and the support video search against the stand-in server.</summary>
    [Collection("WebServices")]
    public class UpdateAndVideoTests
    {
        /// <summary>
        /// Gives the base address of the services and the folder whose files they serve.
        /// </summary>
        private readonly WebServicesFixture ws;

        public UpdateAndVideoTests(WebServicesFixture ws)
        {
            this.ws = ws;
        }

        /// <summary>
        /// Where the update form writes the downloaded program; tests delete it or pre-fill it to
        /// get either a fresh download or a resumed one.
        /// </summary>
        private static string Local => Path.Combine(ApplicationInfo.ApplicationDirectory, "_temp_", "TORBENIX.exe");

        /// <summary>
        /// Reads a file as served for the TORBENIX-1.1 update, so it can be compared with what was
        /// downloaded.
        /// </summary>
        private byte[] Served(string name) => File.ReadAllBytes(Path.Combine(ws.Data, "updates", "TORBENIX-1.1", name));

        /// <summary>Opens the update form for TORBENIX-1.1 and clicks Update; Escape stays bound to Cancel.</summary>
        private static DialogResult Download(ProgramState state)
        {
            UpdateInfo.Version = "TORBENIX-1.1";
            UpdateInfo.EntryName = "TORBENIX";
            UpdateInfo.State = state;
            // Registered before ShowDialog, which blocks until the form closes; the callback
            // presses the accept button once the form is shown, and the method returns whatever
            // result the form closes with.
            SupportUi.WhenShown<UpdateForm>(form => form.AcceptButton.PerformClick());
            using (UpdateForm form = new UpdateForm())
            {
                DialogResult result = form.ShowDialog();
                Assert.Same(form.Controls["CancelButton"], ((Form)form).CancelButton);
                return result;
            }
        }

        [Fact]
        public void UpdateCheckFillsTheUpdateTableUnlessCancelled()
        {
            try
            {
                // While searching counts as cancelled, reading the version must give an empty
                // string and leave the table null.
                TORBENIX.Support.Application.SearchingCancelled = true;
                // Both the core's update table and the helper's are cleared, so no cached table
                // can answer the later reads.
                TORBENIX.Support.Application.Core.UpdateCheck.UpdateTable = UpdateHelper.UpdateTable = null;
                Assert.Equal("", UpdateHelper.Version);
                Assert.Null(TORBENIX.Support.Application.Core.UpdateCheck.UpdateTable);
            }
            finally
            {
                // Reset in finally, so a failed assertion cannot leave searching cancelled for
                // other tests.
                TORBENIX.Support.Application.SearchingCancelled = false;
            }
            // Nothing else fills the table after the reset, so this read runs the check itself;
            // its single row then gives the version, size, info and both links.
            Assert.Equal("TORBENIX-1.1", UpdateHelper.Version);
            Assert.Single(UpdateHelper.UpdateTable.Rows);
            Assert.Equal("12 MB", UpdateHelper.Size);
            Assert.NotEqual("", UpdateHelper.Info);
            Assert.Equal(ws.BaseUrl + "/updates/TORBENIX-1.1/TORBENIX.exe", UpdateHelper.DownloadLink);
            Assert.Equal(ws.BaseUrl + "/updates/count?file=TORBENIX-1.1", UpdateHelper.CounterLink);
        }

        [Fact]
        public void UpdateFormDownloadsTheUpdate()
        {
            // Removed first so the download starts from nothing rather than resuming.
            if (File.Exists(Local))
                File.Delete(Local);
            Assert.Equal(DialogResult.OK, Download(ProgramState.Normal));
            Assert.Equal(Served("TORBENIX.exe"), File.ReadAllBytes(Local));
        }

        [Fact]
        public void UpdateFormResumesAHalfDoneDownloadAndAppendsAPatchPart()
        {
            // The half already there is kept as it is (zeros here) and only the rest is fetched.
            byte[] exe = Served("TORBENIX.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(Local));
            File.WriteAllBytes(Local, new byte[exe.Length / 2]);
            // With Patch1 the form also fetches TORBENIX.shl and appends it after the program.
            Assert.Equal(DialogResult.OK, Download(ProgramState.Patch1));
            // Expected bytes: the kept zero half, then the served program from its middle on, then
            // the patch part.
            Assert.Equal(new byte[exe.Length / 2].Concat(exe.Skip(exe.Length / 2)).Concat(Served("TORBENIX.shl")), File.ReadAllBytes(Local));
        }

        [Fact]
        public void VideoFormFindsVideosByTheSearchWithTheChosenOperator()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            // The empty-result message is compared in English, so the UI culture is fixed here and
            // restored in finally.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            try
            {
                using (SupportVideoForm form = new SupportVideoForm { SearchString = "burn dvd" })
                {
                    // Showing the form runs the search for SearchString and fills the link label.
                    form.Show();
                    LinkLabel videos = (LinkLabel)form.Controls["DemoBrowser"];
                    Assert.Equal("Burn a DVD with menus", videos.Text);
                    Assert.Equal("http://videos.example/burn-dvd.mp4", videos.Links.Cast<LinkLabel.Link>().Single().LinkData);

                    // With the operator left unchanged, no video matches both words; switching to
                    // OR below finds one video for each word.
                    form.Controls["SearchTextBox"].Text = "dvd bluray";
                    ((Button)form.Controls["SearchButton"]).PerformClick();
                    Assert.Equal("No videos found.", videos.Text);
                    Assert.Empty(videos.Links);

                    ((ComboBox)form.Controls["SearchOperatorComboBox"]).SelectedItem = SearchOperatorType.OR;
                    ((Button)form.Controls["SearchButton"]).PerformClick();
                    Assert.Equal("Burn a DVD with menus\nBlu-ray disc from HD recordings", videos.Text);
                    Assert.Equal(new object[] { "http://videos.example/burn-dvd.mp4", "http://videos.example/bluray.mp4" }, videos.Links.Cast<LinkLabel.Link>().Select(l => l.LinkData));
                    // The second link starts after the first title's 21 characters and the
                    // newline, at 22.
                    Assert.Equal(22, videos.Links[1].Start);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }
    }
}
