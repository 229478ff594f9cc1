/*
 * Checks DeviceInfoService's device catalogue against the server from WebServicesFixture. The
 * first run downloads and caches it, a later run with a matching cache reads the cache, and a
 * cache of another version is refreshed in the background. The service's state is static, so the
 * constructor, run before each test, deletes the cache and resets Devices and CurrentDeviceVersion
 * to look like a first run.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using TORBENIX.Services;
using Xunit;

namespace TORBENIX.Tests.Services
{
    /// <summary>
    /// The device catalogue: downloaded on the first run, cached, loaded again, refreshed for another version.
    /// </summary>
    [Collection("WebServices")]
    public class DeviceInfoServiceTests
    {
        /// <summary>
        /// The cache path is a non-public static property, read once by reflection so the tests can
        /// edit and delete the file.
        /// </summary>
        private static readonly string Cache = (string)typeof(DeviceInfoService)
            .GetProperty("LocalDeviceListFileName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        /// <summary>
        /// Taking the fixture makes xUnit start the server for the WebServices collection before
        /// this constructor runs.
        /// </summary>
        public DeviceInfoServiceTests(WebServicesFixture ws)
        {
            File.Delete(Cache);
            DeviceInfoService.Devices = null;
            DeviceInfoService.CurrentDeviceVersion = 0;
        }

        [Fact]
        public void CatalogueIsDownloadedCachedAndLoadedFromTheCache()
        {
            DeviceInfoService.CheckAndUpdateDeviceData();
            Assert.Equal(3, DeviceInfoService.CurrentDeviceVersion);
            Assert.Equal(4, DeviceInfoService.Devices.Count);
            Assert.Equal(2, DeviceInfoService.HandlingTable.Rows.Count);
            DeviceInfoService.Device box = DeviceInfoService.Devices[1];
            Assert.Equal(DeviceInfoService.Device.eCategory.Receiver, box.Category);
            Assert.True(box.RenameFile);
            DeviceHandling handling = box.DeviceHandling;
            Assert.Equal("Receiver with time list", handling.Name);
            Assert.Matches(handling.NewTOC_MarkerRegex, "01:02:03 New");
            Assert.False(handling.NewTOC_MarkerRegex_IgnoreClockTime);
            Assert.True(handling.Utf8_8bitEncoding);
            Assert.False(handling.LatinEncoding);

            // Renaming a device inside the cache file only shows up if later loads read the cache
            // instead of downloading.
            File.WriteAllText(Cache, File.ReadAllText(Cache).Replace("SatBox 100 HD", "Cached Box"));
            DeviceInfoService.Devices = null;
            DeviceInfoService.CurrentDeviceVersion = 0;
            DeviceInfoService.CheckAndUpdateDeviceData();
            Assert.Equal("Cached Box", DeviceInfoService.Devices[1].Name);
            DeviceInfoService.LoadDeviceData();
            Assert.Equal("Cached Box", DeviceInfoService.Devices[1].Name);
        }

        [Fact]
        public void CacheOfAnotherVersionIsRefreshedFromTheService()
        {
            DeviceInfoService.CheckAndUpdateDeviceData();
            File.WriteAllText(Cache, File.ReadAllText(Cache).Replace("SatBox 100 HD", "Old Box"));
            DeviceInfoService.Devices = null;
            // Version 2 differs from the cache's version 3, so LoadDeviceData refreshes from the
            // service. The loop polls up to 200 times at 50 ms, 10 s in all, for Devices to be
            // filled.
            DeviceInfoService.CurrentDeviceVersion = 2;
            DeviceInfoService.LoadDeviceData();
            for (int i = 0; i < 200 && DeviceInfoService.Devices == null; i++)
                Thread.Sleep(50);
            Assert.Equal(3, DeviceInfoService.CurrentDeviceVersion);
            Assert.Equal("SatBox 100 HD", DeviceInfoService.Devices[1].Name);
            Assert.Contains("SatBox 100 HD", File.ReadAllText(Cache));
        }
    }
}
