/*
 * Checks RecordingMetadata's XML store. A track's info and images, written under its fingerprint,
 * read back equal, and the recml fingerprint depends on the recording but not on its audio PIDs.
 * Metadata files land in a Metadata folder beside the project root, so the first test deletes its
 * file itself, since the base class cleans only project folders.
 */
using System.Drawing;
using System.IO;
using TORBENIX.Projects;
using Xunit;

namespace TORBENIX.Tests.Projects
{
    [Collection("Projects")]
    public class RecordingMetadataTests : ProjectsTestBase
    {
        [Fact]
        public void MetadataWithImagesReadsBackByFingerprint()
        {
            VideoTrack track = Recording("a.ts", 0x100);
            track.PreviewImage = new Bitmap(8, 6);
            // Copies the track's title, duration, audio and video formats and its PreviewImage,
            // which comes back as the 8x6 Cover.
            track.SaveRecordingInfoInRecordingMetadata();
            RecordingMetadata metadata = track.RecordingMetadata;
            metadata.ImageSequence = new CustomDictionary<long, CustomImage> { { 90000, new CustomImage { MyImage = new Bitmap(4, 3) } } };
            metadata.Genre.Add("Travel");
            metadata.SaveXML(track.FingerPrint);
            try
            {
                RecordingMetadata read = RecordingMetadata.ReadXML(track.FingerPrint);
                Assert.Equal("a.ts", read.Title);
                Assert.Equal(60, read.Duration);
                Assert.Equal(new[] { "Ac3Audio deu", "MpegAudio eng" }, read.AudioFormat.ConvertAll(f => f.Type + " " + f.Language));
                Assert.Equal("720x576", read.VideoFormat.Resolution);
                Assert.Equal(new Size(8, 6), read.Cover.MyImage.Size);
                Assert.Equal(new Size(4, 3), read.ImageSequence[90000].MyImage.Size);
                Assert.Equal("Travel", Assert.Single(read.Genre));
                // An export fingerprint is new on each call, so nothing is stored under it and
                // ReadXML gives null.
                Assert.Null(RecordingMetadata.ReadXML(RecordingMetadata.CreateFingerPrintForExport()));
            }
            finally
            {
                File.Delete(Path.Combine(Path.GetDirectoryName(DVR.Basics.Paths.ProjectRoot), "Metadata", track.FingerPrint + ".xml"));
            }
        }

        [Fact]
        public void TheRecmlFingerprintIsTheSameForTheSameRecordingOnly()
        {
            string fingerPrint = RecordingMetadata.CreateFingerPrintForRecml(Recording("a.ts", 0x100));
            // The same file with other PIDs gives the same fingerprint; another file gives another
            // one.
            Assert.Equal(fingerPrint, RecordingMetadata.CreateFingerPrintForRecml(Recording("a.ts", 0x200)));
            Assert.NotEqual(fingerPrint, RecordingMetadata.CreateFingerPrintForRecml(Recording("b.ts", 0x100)));
            Assert.NotEqual(RecordingMetadata.CreateFingerPrintForExport(), RecordingMetadata.CreateFingerPrintForExport());
        }
    }
}
