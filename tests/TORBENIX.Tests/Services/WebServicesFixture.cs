using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using TORBENIX.Services;
using Xunit;

namespace TORBENIX.Tests.Services
{
    /// <summary>
    /// Starts the stand-in web server (stubs/WebServices/server.py) on a free loopback port with an
    /// empty store, and points the program's URL settings at it.
    /// </summary>
    public sealed class WebServicesFixture : IDisposable
    {
        private readonly Process server;

        public string BaseUrl { get; }

        /// <summary>The server's data folder (what it answers and serves).</summary>
        public string Data { get; }

        public string Store { get; } = Path.Combine(Path.GetTempPath(), "torbenix-ws-" + Guid.NewGuid().ToString("N"));

        public WebServicesFixture()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "WebServices", "server.py")))
                dir = Path.GetDirectoryName(dir);
            server = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(dir, "stubs", "WebServices", "server.py")}\" --port 0 --store \"{Store}\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            Data = Path.Combine(dir, "stubs", "WebServices", "data");
            BaseUrl = server.StandardOutput.ReadLine().Substring("listening on ".Length).TrimEnd('/');
            var settings = (SettingsBase)typeof(DeviceInfoService).Assembly.GetType("TORBENIX.Services.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["Services_SupportV04_SupportV04Service"] = BaseUrl + "/prog/support/v05/Support.php";
            settings["Services_MediaInfoV04_MediaInfoV04Service"] = BaseUrl + "/prog/mediaInfo/v05/MediaInfo.php";
            settings["Support_UpdateURL"] = BaseUrl + "/updates/";
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Store, true);
        }
    }

    // Alone: its tests show forms, which the other collections' tests look for among all open forms.
    [CollectionDefinition("WebServices", DisableParallelization = true)]
    public class WebServicesCollection : ICollectionFixture<WebServicesFixture>
    {
    }
}
