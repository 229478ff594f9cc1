/*
 * Drives the writelib calls in Record against a drive held as files under a per-test folder:
 * state.txt holds key=value lines and disc.iso is the written medium. Each test reads results from
 * return codes, fuStatus and fuProgress, and checks them against those files. The constructor
 * points TORBENIX_DRIVE at the folder, and Dispose clears the variable and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Record = TORBENIX.Authoring.Record;

namespace TORBENIX.Tests.Writer
{
    /// <summary>The writelib.dll calls (Record, on stubs/writelib) on a stand-in drive of each test's own.</summary>
    [Collection("Burning")]
    public class RecordTests : IDisposable
    {
        const string Drive = "TORBENIX Stand-in Writer";
        readonly string folder = Path.Combine(Path.GetTempPath(), "torbenix-record-" + Guid.NewGuid().ToString("N"));

        public RecordTests()
        {
            Environment.SetEnvironmentVariable("TORBENIX_DRIVE", Path.Combine(folder, "drive"));
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TORBENIX_DRIVE", null);
            Directory.Delete(folder, true);
        }

        string Disc => Path.Combine(folder, "drive", "disc.iso");

        /// <summary>
        /// Single throws unless exactly one line starts with the key and '='.
        /// </summary>
        string State(string key) => File.ReadAllLines(Path.Combine(folder, "drive", "state.txt")).Single(line => line.StartsWith(key + "=")).Substring(key.Length + 1);

        /// <summary>
        /// Asserts the return code of fuGetDiscStatus, 0 unless a failing code is expected, and
        /// hands back the filled status.
        /// </summary>
        static Record.DISC_STATUS Status(int result = 0)
        {
            Record.DISC_STATUS status = new Record.DISC_STATUS();
            Assert.Equal(result, Record.fuGetDiscStatus(Drive, ref status, IntPtr.Zero));
            return status;
        }

        [Fact]
        public void TheBlankDiscIsWrittenFromFoldersAndOnceErasedFromAnImage()
        {
            Record.DR_PARAM drives = new Record.DR_PARAM();
            Assert.Equal(1, Record.fuGetDrive(ref drives, IntPtr.Zero));
            Assert.Equal(Drive, drives.szDrive0);
            Assert.Equal("", drives.szDrive1);
            Record.DISC_STATUS blank = Status();
            // nMax_Blocks is 4482 × 512 = 2,294,784.
            Assert.Equal(("DVD+RW", "Blank", 4482u * 512), (blank.szBook_Type, blank.szDisc_Status, blank.nMax_Blocks));
            // Only the first nSpeed_Count entries of nWrite_Speed count, and they are listed
            // fastest first.
            Assert.Equal(new uint[] { 8, 4, 2, 1 }, blank.nWrite_Speed.Take(blank.nSpeed_Count));

            string holiday = Directory.CreateDirectory(Path.Combine(folder, "Holiday")).FullName;
            File.WriteAllText(Path.Combine(holiday, "notes.txt"), "sea");
            Record._PATH[] objects = { new Record._PATH { szObjectPath = holiday } };
            Record.fuWrite(0, Drive, objects, 1, null, "MY_DISC", "TORBENIX", "TORBENIX", IntPtr.Zero);
            // fuWrite has finished when it returns, so status is 0 and progress is 100.
            Assert.Equal((0, 100), (Record.fuStatus(), Record.fuProgress()));
            Assert.Equal("Complete", Status().szDisc_Status);
            Assert.Equal(("1", "1"), (State("Sessions"), State("Finalized")));
            byte[] written = File.ReadAllBytes(Disc);
            // This is the volume identifier of the ISO 9660 primary volume descriptor: sector 16
            // of 2048 bytes, offset 40, 32 space-padded bytes.
            Assert.Equal("MY_DISC", Encoding.ASCII.GetString(written, 32768 + 40, 32).Trim());
            Assert.Contains("HOLIDAY", Encoding.ASCII.GetString(written));
            Assert.Equal(new[] { Disc }, Directory.GetFiles(Path.Combine(folder, "drive"), "*.iso"));

            string image = Path.Combine(folder, "image.iso");
            File.Copy(Disc, image);
            // A disc that is already Complete refuses the image with -4.
            Record.fuWrite(0, Drive, new Record._PATH[0], 0, image, null, null, null, IntPtr.Zero);
            Assert.Equal(-4, Record.fuStatus());
            Record.fuUtility(Drive, (int)Record.Function.Erase, 0, IntPtr.Zero);
            Assert.Equal(0, Record.fuStatus());
            Assert.Equal("Blank", Status().szDisc_Status);
            // Erasing removes disc.iso.
            Assert.False(File.Exists(Disc));
            Record.fuWrite(0, Drive, new Record._PATH[0], 0, image, null, null, null, IntPtr.Zero);
            Assert.Equal(0, Record.fuStatus());
            // Written from the image, the disc matches the first write byte for byte.
            Assert.Equal(written, File.ReadAllBytes(Disc));
        }

        [Fact]
        public void AnOpenTrayHasNoDiscUntilLoadedAndOnlyABdReIsFormatted()
        {
            Record.fuUtility(Drive, (int)Record.Function.EjectDisk, 0, IntPtr.Zero);
            Assert.Equal((0, "Open"), (Record.fuStatus(), State("Tray")));
            // With the tray open, the status call returns -2 with an empty disc status, and erase
            // fails the same way.
            Assert.Equal("", Status(-2).szDisc_Status);
            Record.fuUtility(Drive, (int)Record.Function.Erase, 0, IntPtr.Zero);
            Assert.Equal(-2, Record.fuStatus());
            Record.fuUtility(Drive, (int)Record.Function.LoadDisk, 0, IntPtr.Zero);
            Assert.Equal("Closed", State("Tray"));
            Record.fuUtility(Drive, (int)Record.Function.FormatBDRE, 0, IntPtr.Zero);
            // The loaded medium is the default DVD+RW, so the BD-RE format fails with -5.
            Assert.Equal(-5, Record.fuStatus());
            Record.fuUtility("another drive", (int)Record.Function.EjectDisk, 0, IntPtr.Zero);
            // An unknown drive name gives -1 and leaves the tray as it was.
            Assert.Equal((-1, "Closed"), (Record.fuStatus(), State("Tray")));
        }
    }
}
