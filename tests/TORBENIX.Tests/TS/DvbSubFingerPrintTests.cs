using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORBENIX.Projects;
using TORBENIX.TS;
using Xunit;

namespace TORBENIX.Tests.TS
{
    public class DvbSubFingerPrintTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public DvbSubFingerPrintTests() { Directory.CreateDirectory(folder); }

        public void Dispose() => Directory.Delete(folder, true);

        static byte[] Segment(int type, params byte[] data) => new byte[] { 0x0F, (byte)type, 0, 1, (byte)(data.Length >> 8), (byte)data.Length }.Concat(data).ToArray();

        [Fact]
        public void ADisplaySetDecodesToItsRegionColoursAndPixels()
        {
            List<byte> set = new List<byte> { 0x20, 0x00 };
            // Page: mode change, region 0 at 100, 400. Region 0: 8 x 2, filled, 4 bits, CLUT 0, object 1 at 0, 0.
            set.AddRange(Segment(0x10, 15, 0x08, 0, 0xFF, 0, 100, 1, 144));
            set.AddRange(Segment(0x11, 0, 0x08, 0, 8, 0, 2, 0x08, 0, 0, 0x00, 0, 1, 0, 0, 0, 0));
            // CLUT 0: entry 1 full range white, entry 8 reduced grey, both of the 4-bit CLUT.
            set.AddRange(Segment(0x12, 0, 0, 1, 0x41, 235, 128, 128, 0, 8, 0x40, 0x42, 0x20));
            // Object 1, top field: 4-bit codes 1, five times 2, end; bottom field: 2-bit codes 3, four times 2, end.
            set.AddRange(Segment(0x13, 0, 1, 0, 0, 5, 0, 4, 0x11, 0x10, 0x92, 0x00, 0xF0, 0x10, 0xC9, 0x80, 0xF0));
            set.Add(0xFF);
            TsWriter ts = new TsWriter();
            ts.Pes(0x300, 0xBD, 180000, set.ToArray());
            DecodeDvbSub decoder = new DecodeDvbSub();
            foreach (byte[] packet in ts.Packets)
                decoder.AddTP(new TransportPacket(packet, null, null));

            Assert.Equal(180000, decoder.Pts.Ticks);
            DvbSubRegion region = Assert.Single(decoder.Regions);
            Assert.Equal(new[] { 100, 400, 8, 2, 16 }, new[] { region.X, region.Y, region.Width, region.Height, region.Clut.Length });
            Assert.Equal(new byte[] { 1, 2, 2, 2, 2, 2, 0, 0, 15, 8, 8, 8, 8, 0, 0, 0 }, region.Pixels);
            Assert.Equal(new[] { 0, unchecked((int)0xFFEBEBEB), 0, unchecked((int)0xFF404040) }, new[] { 0, 1, 2, 8 }.Select(n => region.Clut[n].ToArgb()));
        }

        [Fact]
        public void AFingerprintWrittenIntoARecordingIsDetectedAndLoadedBack()
        {
            string plain = Path.Combine(folder, "a.ts"), marked = Path.Combine(folder, "b.ts");
            TsWriter ts = TsWriter.Recording(90000, 3);
            ts.Save(plain);
            VideoTrack track = new VideoTrack(plain);
            track.ParseProperties();
            List<TransportPacket> packets = TsFingerPrint.CreateFingerPrint(track);
            try
            {
                ts.Packets.InsertRange(2, packets.Select(tp => tp.TsPacketArray));
                ts.Save(marked);
                TSreader reader = new TSreader(new VideoTrack(plain));
                Assert.False(TsFingerPrint.HasFingerPrint(reader));
                reader.Close();
                reader = new TSreader(new VideoTrack(marked));
                reader.ReadNextTP();
                Assert.True(TsFingerPrint.HasFingerPrint(reader));
                VideoTrack target = new VideoTrack(marked);
                TsFingerPrint.LoadFingerPrintData(reader, target);
                Assert.Equal(reader.FirstSyncByte + 188, reader.Position);
                reader.Close();
                Assert.Equal(track.FingerPrint, target.FingerPrint);
                Assert.Equal(new[] { "deu", "eng" }, target.RecordingMetadata.AudioFormat.Select(format => format.Language));
            }
            finally
            {
                File.Delete(Path.Combine(Path.GetDirectoryName(DVR.Basics.Paths.ProjectRoot), "Metadata", track.FingerPrint + ".xml"));
            }
        }
    }
}
