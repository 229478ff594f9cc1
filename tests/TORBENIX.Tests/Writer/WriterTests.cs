/*
 * Runs Writer.Writer against a drive kept as files in a per-test folder. Drive conditions are set
 * up by rewriting its state.txt, and results are checked through return codes, the returned info
 * strings and the same file. The helpers build a minimal DVD-Video folder and read an image's
 * volume label. Most tests call Init first, since calls made before it fail with avNoInit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Writer;
using WriterNative;
using Xunit;
using DiscWriter = Writer.Writer;

namespace TORBENIX.Tests.Writer
{
    /// <summary>Writer against the stand-in drive; each test has its own drive folder (TORBENIX_DRIVE is process-wide).</summary>
    [Collection("Writer drive")]
    public class WriterTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "torbenix-writer-" + Guid.NewGuid().ToString("N"));
        readonly DiscWriter writer;

        public WriterTests()
        {
            Environment.SetEnvironmentVariable("TORBENIX_DRIVE", Path.Combine(folder, "drive"));
            // The writer is created only after TORBENIX_DRIVE points at this test's folder.
            writer = new DiscWriter();
        }

        public void Dispose()
        {
            // The writer is disposed before the folder it works in is deleted.
            writer.Dispose();
            Directory.Delete(folder, true);
        }

        string StateFile => Path.Combine(folder, "drive", "state.txt");
        string State(string key) => File.ReadAllLines(StateFile).First(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
        /// <summary>
        /// Drops every line of the key and appends the new one at the end, so State, which takes
        /// the first match, sees exactly this value.
        /// </summary>
        void SetState(string key, string value) =>
            File.WriteAllLines(StateFile, File.ReadAllLines(StateFile).Where(l => !l.StartsWith(key + "=")).Concat(new[] { key + "=" + value }));

        /// <summary>
        /// As the first test shows, the first two arguments become VerifyAfterWriting and
        /// RedumpChecksum.
        /// </summary>
        void Init() => Assert.Equal(0, writer.Init(true, 0, false));

        /// <summary>
        /// Writes big-endian, with the last byte getting the low eight bits; for example, Put(b,
        /// 0x0C, 3, 4) writes 00 00 00 03.
        /// </summary>
        static void Put(byte[] b, int at, uint value, int size)
        {
            for (var i = size - 1; i >= 0; i--, value >>= 8) b[at + i] = (byte)value;
        }

        /// <summary>A minimal DVD-Video folder: one title set of one VOB, with the IFO fields genisoimage reads.</summary>
        string DvdFolder()
        {
            var ts = Directory.CreateDirectory(Path.Combine(folder, "dvd", "VIDEO_TS")).FullName;
            const int vobSectors = 1500;
            // 1500 zero sectors, 3,072,000 bytes.
            File.WriteAllBytes(Path.Combine(ts, "VTS_01_1.VOB"), new byte[vobSectors * 2048]);
            var vmg = new byte[2 * 2048];
            Encoding.ASCII.GetBytes("DVDVIDEO-VMG").CopyTo(vmg, 0);
            Put(vmg, 0x0C, 3, 4); Put(vmg, 0x1C, 1, 4); Put(vmg, 0x3E, 1, 2); Put(vmg, 0xC4, 1, 4);
            Put(vmg, 2048, 1, 2); Put(vmg, 2048 + 4, 19, 4);                     // title table: one title
            vmg[2048 + 9] = 1; Put(vmg, 2048 + 10, 1, 2); vmg[2048 + 14] = 1; vmg[2048 + 15] = 1; Put(vmg, 2048 + 16, 4, 4);
            var vts = new byte[2048];
            Encoding.ASCII.GetBytes("DVDVIDEO-VTS").CopyTo(vts, 0);
            // This field is written as 1501, one more than the VOB's sector count, so it must
            // follow vobSectors.
            Put(vts, 0x0C, vobSectors + 1, 4); Put(vts, 0xC4, 1, 4);
            // Each IFO gets an identical BUP copy.
            foreach (var ext in new[] { ".IFO", ".BUP" })
            {
                File.WriteAllBytes(Path.Combine(ts, "VIDEO_TS" + ext), vmg);
                File.WriteAllBytes(Path.Combine(ts, "VTS_01_0" + ext), vts);
            }
            // Returns the parent of VIDEO_TS: images are made from it, while WriteDvdVideoToDisc
            // is given VIDEO_TS itself.
            return Path.Combine(folder, "dvd");
        }

        string DvdImage(string label)
        {
            var iso = Path.Combine(folder, label + ".iso");
            Assert.Equal(0, writer.WriteDvdVideoToImage(DvdFolder(), iso, avMediaTypeM.DvdPlusRW, label));
            return iso;
        }

        /// <summary>
        /// Reads the ISO 9660 volume identifier, 32 bytes at offset 40 of the descriptor in sector
        /// 16, trimmed of its padding.
        /// </summary>
        static string Label(string iso) => Encoding.ASCII.GetString(File.ReadAllBytes(iso), 32768 + 40, 32).Trim();

        [Fact]
        public void InitSetsUpTheLibraryOnceAndThenUpdatesVerifyAndChecksum()
        {
            Assert.Equal(0, writer.Init(true, 1234, true));
            Assert.Equal("1", State("Setting.VerifyAfterWriting"));
            Assert.Equal("1234", State("Setting.RedumpChecksum"));
            // The first Init also writes these defaults.
            Assert.Equal("9000000", State("Setting.DVDVideoMaxBitrate"));
            Assert.Equal("avUseFsDefectMngmt", State("Setting.FsDefectMngmt"));
            Assert.Equal("70", State("Setting.SoftDefectSla1PctRatio"));

            // Changed by hand, the ratio survives the second Init, which only updates verification
            // and checksum.
            SetState("Setting.SoftDefectSla1PctRatio", "50");
            Assert.Equal(0, writer.Init(false, 99, true));
            Assert.Equal("0", State("Setting.VerifyAfterWriting"));
            Assert.Equal("99", State("Setting.RedumpChecksum"));
            Assert.Equal("50", State("Setting.SoftDefectSla1PctRatio"));
        }

        [Fact]
        public void DriveCountAndName()
        {
            SetState("Name", "Test Writer 7");
            Init();
            Assert.Equal(1, writer.GetDevices());
            Assert.Equal("Test Writer 7", writer.GetDeviceName(0));
        }

        [Fact]
        public void MediaInfoAndDiscInfoOfABlankMedium()
        {
            Init();
            var info = (MediaInfo)writer.GetMediaInfo(0);
            Assert.Equal(4482, info.Size);
            // GetMediaInfo adds the medium status to what GetDiscInfo reports.
            Assert.Equal("DVD+RW Rewritable, avDBT_Default avMS_Empty", info.Status);
            Assert.Equal("", info.Bookmark);
            Assert.Equal("DVD+RW Rewritable, avDBT_Default", writer.GetDiscInfo(0));
        }

        [Fact]
        public void IsoImageToTheDriveGivesAWrittenMedium()
        {
            Init();
            // The bookmark is set in the drive state before the write and read back after it.
            SetState("Bookmark", "Holiday 2024");
            // Book type Rom shows up as avDBT_Rom.
            Assert.Equal(0, writer.WriteIsoImage(0, DvdImage("ISO_DISC"), true, false, avDiscBookTypeM.Rom));
            var info = (MediaInfo)writer.GetMediaInfo(0);
            Assert.Equal("DVD+RW Rewritable, avDBT_Rom avMS_Complete", info.Status);
            Assert.Equal("Holiday 2024", info.Bookmark);
            // With Finalized=0, the same medium reads as appendable and unfinalized.
            SetState("Finalized", "0");
            Assert.EndsWith("avMS_AppendableNotEmpty, Unfinalized", ((MediaInfo)writer.GetMediaInfo(0)).Status);
        }

        [Fact]
        public void DvdVideoFolderToAnImage()
        {
            Init();
            var iso = DvdImage("MY_DVD");
            Assert.Equal("MY_DVD", Label(iso));
            Assert.Contains("VTS_01_1.VOB", Encoding.ASCII.GetString(File.ReadAllBytes(iso)));
            // Authoring an image leaves the drive's medium untouched.
            Assert.Equal("DVD+RW Rewritable, avDBT_Default", writer.GetDiscInfo(0));
        }

        [Fact]
        public void DvdVideoFolderToTheDriveIsReadBack()
        {
            Init();
            Assert.Equal(0, writer.WriteDvdVideoToDisc(0, Path.Combine(DvdFolder(), "VIDEO_TS"), false, "HOLIDAY", false, avDiscBookTypeM.avDBT_DontCare));
            // Here the disc info lists the title, used size and session count instead of the
            // medium type.
            Assert.Equal("Title: HOLIDAY, Used size current session: 4 MB, Sessions: 1", writer.GetDiscInfo(0));
            // No authoring.iso may remain in the drive folder after the disc is written.
            Assert.False(File.Exists(Path.Combine(folder, "drive", "authoring.iso")));
        }

        [Fact]
        public void BdFolderToAnImage()
        {
            Init();
            var stream = Directory.CreateDirectory(Path.Combine(folder, "bd", "BDMV", "STREAM")).FullName;
            // 1000 packets of 192 bytes, the M2TS size of 188 plus a 4-byte time stamp.
            File.WriteAllBytes(Path.Combine(stream, "00000.m2ts"), new byte[192 * 1000]);
            File.WriteAllText(Path.Combine(folder, "bd", "BDMV", "index.bdmv"), "INDX0200");
            File.WriteAllText(Path.Combine(folder, "bd", "notes.txt"), "not on the disc");
            var iso = Path.Combine(folder, "bd.iso");
            Assert.Equal(0, writer.WriteBdToImage(Path.Combine(folder, "bd"), iso, avMediaTypeM.BdRSR, "MY_BD"));
            Assert.Equal("MY_BD", Label(iso));
            var content = Encoding.ASCII.GetString(File.ReadAllBytes(iso));
            Assert.Contains("00000.m2ts", content);
            // Only BDMV goes onto the image, so notes.txt beside it is left out.
            Assert.DoesNotContain("notes.txt", content);
        }

        [Fact]
        public async Task ProgressOfARunningWrite()
        {
            Init();
            var image = Path.Combine(folder, "data.iso");
            // 16 MiB, so that polling every 20 ms can catch the write part-way.
            File.WriteAllBytes(image, new byte[16 << 20]);
            var seen = new List<avProgress>();
            // Runs on another thread so the loop below can poll progress meanwhile.
            var write = Task.Run(() => writer.WriteIsoImage(0, image, false, false, avDiscBookTypeM.avDBT_DontCare));
            while (!write.IsCompleted) { seen.Add(writer.GetCurrentProgress()); await Task.Delay(20); }
            Assert.Equal(0, await write);
            Assert.Contains(seen, p => p.State == avProgressState.avSTO_Writing && p.Progress > 0 && p.Progress < 100);
            var writing = seen.Where(p => p.State == avProgressState.avSTO_Writing).Select(p => p.Progress).ToList();
            // Progress samples in the writing state never go down.
            Assert.Equal(writing.OrderBy(p => p), writing);
            var end = writer.GetCurrentProgress();
            // Once done, the state returns to avSTO_NotSpecified with progress 100.
            Assert.Equal(avProgressState.avSTO_NotSpecified, end.State);
            Assert.Equal(100, end.Progress);
        }

        [Fact]
        public void TrayControl()
        {
            Init();
            Assert.Equal(0, writer.DeviceControl(0, DeviceControlCommand.OpenTray));
            // With the tray open, the check fails with avTrayOpen and the media info is the
            // default value.
            Assert.Equal((int)avErr.avTrayOpen, writer.DeviceControl(0, DeviceControlCommand.CheckDisc));
            Assert.Equal(default(MediaInfo), writer.GetMediaInfo(0));
            Assert.Equal(0, writer.DeviceControl(0, DeviceControlCommand.CloseTrayQuick));
            Assert.Equal(0, writer.DeviceControl(0, DeviceControlCommand.CheckDisc));
        }

        [Fact]
        public void EraseBlanksAWrittenMedium()
        {
            Init();
            var image = Path.Combine(folder, "data.iso");
            File.WriteAllBytes(image, new byte[100000]);
            Assert.Equal(0, writer.WriteIsoImage(0, image, true, false, avDiscBookTypeM.avDBT_DontCare));
            // A minimal erase is enough to make the medium read as empty again.
            Assert.Equal(0, writer.EraseDisk(0, avEraseModeM.DiscMinimally));
            Assert.EndsWith("avMS_Empty", ((MediaInfo)writer.GetMediaInfo(0)).Status);

            // Switching the medium to DVD+R makes erase fail as not rewritable.
            SetState("Medium", "DvdPlusR");
            Assert.Equal((int)avErr.avMediumNotRewritable, writer.EraseDisk(0, avEraseModeM.Disc));
        }

        [Fact]
        public void ErrorsSayWhy()
        {
            // Before Init, the calls fail with avNoInit and leave a message for GetLastError.
            Assert.Equal((int)avErr.avNoInit, writer.GetDevices());
            Assert.Contains("not initialised", writer.GetLastError().Msg);
            Init();
            var image = Path.Combine(folder, "data.iso");
            File.WriteAllBytes(image, new byte[100000]);
            Assert.Equal(0, writer.WriteIsoImage(0, image, true, false, avDiscBookTypeM.avDBT_DontCare));

            // The first write left a session on the medium, so writing again fails as not blank.
            // The message gives the medium, session count and size, with 100000 bytes shown as 1
            // MB.
            Assert.Equal((int)avErr.avMediumNotBlank, writer.WriteIsoImage(0, image, true, false, avDiscBookTypeM.avDBT_DontCare));
            var error = writer.GetLastError();
            Assert.Equal("avActiveDriveWriteImage", error.Function);
            Assert.Equal("The medium is not blank: DVD+RW holds 1 session(s), 1 MB; erase it first", error.Msg);

            // Only drive 0 exists, so drive 1 gives an empty name and an unknown-drive error.
            Assert.Equal("", writer.GetDeviceName(1));
            Assert.Contains("Unknown drive: drive number 1", writer.GetLastError().Msg);
        }
    }
}
