/*
 * Calls each SupportV05Service and MediaInfoService operation against the server that
 * WebServicesFixture starts, whose URLs the fixture wrote into the program's settings. Queries are
 * checked for the answers their arguments select, and sends for the JSON files the server stores
 * in ws.Store. Licence calls are checked for refusal codes, async calls for their Completed
 * events, and a dead port for a WebException. Every call passes G first.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using TORBENIX.Services;
using TORBENIX.Services.MediaInfoV04;
using TORBENIX.Services.SupportV04;
using Xunit;

namespace TORBENIX.Tests.Services
{
    /// <summary>
    /// The web service clients against the stand-in server; their URLs come from the settings.
    /// </summary>
    [Collection("WebServices")]
    public class WebServiceClientTests
    {
        private const string G = "test-guid";
        /// <summary>
        /// Kept for BaseUrl and Store, from which the asserts build expected URLs and stored file
        /// paths.
        /// </summary>
        private readonly WebServicesFixture ws;

        public WebServiceClientTests(WebServicesFixture ws)
        {
            this.ws = ws;
        }

        [Fact]
        public void QueriesCarryTheirArgumentsAndReturnTheAnswers()
        {
            using (var s = new SupportV05Service())
            {
                // The PcCard filter keeps card devices and leaves receivers out.
                string cards = s.GetDeviceList(G, 1, DeviceType.PcCard, LanguageCode.eng, 0).Xml;
                Assert.Contains("TV Card Duo", cards);
                Assert.DoesNotContain("SatBox", cards);
                // The last argument 3 matches the DeviceListVersion that GetParameters reports,
                // and the answer then carries no XML.
                Assert.Null(s.GetDeviceList(G, 1, DeviceType.any, LanguageCode.eng, 3).Xml);
                Assert.Contains("DeviceListVersion=3", s.GetParameters(G, 1).Value);
                Assert.Contains("Example Electronics", s.GetOemInfo(G, 7, FunctionType.Support, 1, 2, 1, 5).Xml);
                // The AND search of both words finds one video, the OR search two.
                Assert.Equal("1 found", s.GetSupportVideo(G, LanguageCode.eng, SearchOperatorType.AND, "burn dvd", 1).Response.Text);
                Assert.Equal("2 found", s.GetSupportVideo(G, LanguageCode.eng, SearchOperatorType.OR, "dvd bluray", 1).Response.Text);
                string update = s.GetUpdateInfo(G, 1, LanguageCode.deu, 0).Xml;
                Assert.Contains("verfügbar", update);
                // The update link is built from BaseUrl, so it comes from the Support_UpdateURL
                // setting the fixture set.
                Assert.Contains(ws.BaseUrl + "/updates/TORBENIX-1.1/TORBENIX.exe", update);
                long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                // The server clock may differ from this one by up to a minute either way.
                Assert.InRange(long.Parse(s.GetServerDatetime(G, DatetimeFormat.Timestamp).Value), now - 60, now + 60);
                Assert.Equal(0, s.RequestCustomerPassword(G, 1, "user@mail.example").Code);
                // A mail-shaped argument gets code 0, and any other text a non-zero code.
                Assert.NotEqual(0, s.RequestCustomerPassword(G, 1, "no address").Code);
            }
        }

        [Fact]
        public void SentDataIsStoredAndAcknowledged()
        {
            using (var s = new SupportV05Service())
            {
                StringResponse report = s.SendReport(G, "Subject", "<b>Text</b> & more", ReportFormat.Html, ReportTo.ProductSupport, 80, "user@mail.example", ReportType.SupportRequest, "TORBENIX.log");
                Assert.Equal(0, report.Response.Code);
                // The report is stored under the id returned in Value, with the HTML text kept as
                // written inside a JSON string.
                Assert.Contains("\"<b>Text</b> & more\"", File.ReadAllText(Path.Combine(ws.Store, report.Value + ".json")));
                StringResponse devices = s.SendUserDevices(G, 5, new ArrayOfDeviceIds { deviceIdArr = new[] { 1, 2, 3 } });
                Assert.Equal("3 devices stored", devices.Response.Text);
                Assert.True(File.Exists(Path.Combine(ws.Store, s.SendUserSetUp(G, 5, 7, 9).Value + ".json")));
                // SendUserSetUp returns its stored file's id in Value, SelectReceiver in Text.
                Assert.True(File.Exists(Path.Combine(ws.Store, s.SelectReceiver(G, 1, 5, "pc", 2).Text + ".json")));
            }
        }

        [Fact]
        public void LicenceCallsAreRefused()
        {
            using (var s = new SupportV05Service())
            using (var m = new MediaInfoService())
            {
                // Every licence in the answer carries a non-zero code and no key.
                Assert.All(s.GetLicence(G, 1, 2, "pw"), l => { Assert.NotEqual(0, l.Response.Code); Assert.Null(l.LicenceKey); });
                StringResponse key = s.GetOfflineLicenceKey(G, 1, 2, "pw", "SN-1", true);
                Assert.NotEqual(0, key.Response.Code);
                Assert.Null(key.Value);
                Assert.NotEqual(0, s.SelectLicence(G, 1, 2, "pw", "pc", 3, 4).Code);
                Assert.NotEqual(0, m.RequestDemo(G, 1, 30, "pc").Code);
                Assert.NotEqual(0, m.CheckCustomerLogon(G, 1, "pc", 3, 2, "pw").Code);
            }
        }

        [Fact]
        public void MediaInfoRequestsAreAnsweredFromTheirFields()
        {
            using (var m = new MediaInfoService())
            {
                UserResponse user = m.GetUserResponse(G, 1, "pc-a", 0);
                Assert.NotEqual(0, user.User_ID);
                // A repeated request for the same machine returns the same non-zero user id.
                Assert.Equal(user.User_ID, m.GetUserResponse(G, 1, "pc-a", 0).User_ID);
                Assert.Equal(4, m.RequestCustomer(G, 1, "pc-a", user.User_ID, 4, "pw").Customer_ID);
                MediaResponse media = m.GetMediaResponse(G, 42, 1, "pc-a", user.User_ID, "code", "<Disc><Title>Holiday</Title></Disc>", "DVD");
                Assert.Contains("Target=\"DVD\"", media.Xml);
                Assert.Contains("<Title>Holiday</Title>", media.Xml);
                // A truncated XML document is answered with a non-zero code.
                Assert.NotEqual(0, m.GetAuthoringResponse(G, 42, 1, "pc-a", user.User_ID, "code", "<Disc").Code);
            }
        }

        [Fact]
        public async Task AsyncCallsRaiseTheirCompletedEvents()
        {
            using (var s = new SupportV05Service())
            using (var m = new MediaInfoService())
            {
                // Each TaskCompletionSource turns one Completed event into a task the test can
                // await.
                var time = new TaskCompletionSource<WebServiceCompletedEventArgs<StringResponse>>();
                var user = new TaskCompletionSource<WebServiceCompletedEventArgs<UserResponse>>();
                s.GetServerDatetimeCompleted += (o, e) => time.SetResult(e);
                m.GetUserResponseCompleted += (o, e) => user.SetResult(e);
                s.GetServerDatetimeAsync(G, DatetimeFormat.ATOM, "state");
                m.GetUserResponseAsync(G, 1, "pc-b", 0);
                Task both = Task.WhenAll(time.Task, user.Task);
                // WhenAny returning both means the two events arrived within the 20 seconds.
                Assert.Same(both, await Task.WhenAny(both, Task.Delay(20000)));
                WebServiceCompletedEventArgs<StringResponse> timeArgs = await time.Task;
                // The user state passed to the Async call comes back unchanged in the event.
                Assert.Equal("state", timeArgs.UserState);
                Assert.Equal(DateTime.UtcNow.Year, DateTimeOffset.Parse(timeArgs.Result.Value).Year);
                Assert.Equal("pc-b", (await user.Task).Result.Pc_ID);
            }
        }

        [Fact]
        public void ClientFailsWhenTheServerIsDown()
        {
            // Binding to port 0 takes a free port, and stopping the listener leaves nothing
            // listening there for the client.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var s = new SupportV05Service { Url = $"http://{IPAddress.Loopback}:{port}/prog/support/v05/Support.php" })
                Assert.Throws<WebException>(() => s.GetParameters(G, 1));
        }
    }
}
