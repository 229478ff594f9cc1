/*
 * Round-trips data through the transport stream decoders. Teletext records are turned into packets
 * by InsertTeletext and read back by DecodeTeletext. A DVB subtitle display set is fed to
 * DecodeDvbSub. A recording's fingerprint is written into a second file and loaded back from it.
 * Streams are built with TsWriter and written to a per-test temporary folder, which Dispose
 * deletes with everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.TS;
using Xunit;

namespace TORBENIX.Tests.TS
{
    public class DecodeTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Bytes of the teletext input file, collected by Line until the test writes them out.
        /// </summary>
        readonly List<byte> file = new List<byte>();

        public DecodeTests() { Directory.CreateDirectory(folder); }

        public void Dispose() => Directory.Delete(folder, true);

        /// <summary>A record of InsertTeletext's file: the PTS and one data unit.</summary>
        void Line(long pts, byte[] unit)
        {
            // Each record is the PTS as eight bytes in BitConverter's byte order, followed by one
            // data unit as TsWriter builds it.
            file.AddRange(BitConverter.GetBytes(pts));
            file.AddRange(unit);
        }

        void Header(long pts, int magazine, int tens, int units, bool german, string text) => Line(pts, TsWriter.TeletextHeader(magazine, tens, units, german, text));

        void Row(long pts, int magazine, int row, string text, int addressError = 0) => Line(pts, TsWriter.TeletextRow(magazine, row, text, addressError));

        [Fact]
        public void InsertedTeletextDecodesBackToPagesWithTheirTextAndTimes()
        {
            Header(100000, 1, 5, 0, true, "Header");
            Row(100000, 1, 20, "Gr}~e");
            Row(100000, 1, 22, "aus K|ln", 0x10);
            Header(100000, 2, 0, 0, false, "");
            Row(100000, 2, 1, "#1");
            Header(190000, 1, 5, 0, true, "Header 2");
            Row(190000, 1, 20, "Gr}~e");
            Row(190000, 1, 22, "aus K|ln");
            Header(280000, 1, 5, 0, true, "Header 3");
            Row(280000, 1, 20, "Ende");
            string path = Path.Combine(folder, "text.bin");
            File.WriteAllBytes(path, file.ToArray());

            InsertTeletext insert = new InsertTeletext(path);
            // Asks for what is due at 150000: the five units stamped 100000 come back as one
            // teletext PES spread over two packets.
            List<TransportPacket> first = insert.CheckAndInsert(new Timestamp(150000), null);
            Assert.Equal(2, first.Count);
            Assert.True(first[0].PayloadUnitStartIndicator && !first[1].PayloadUnitStartIndicator);
            // The expected PES length is 368 − 6: two full 184-byte payloads, less the six bytes
            // up to and including the length field. A header data length of 0x24 is the size
            // teletext PES headers use.
            Assert.Equal(new long[] { 100000, 368 - 6, 0x24 }, new long[] { first[0].Pes.PTS.Ticks, first[0].Pes.PacketLength, first[0].Pes.HeaderDataLength });
            // The second timestamp stops at 250000, so the 190000 records are sent and the 280000
            // ones are held back.
            List<TransportPacket> second = insert.CheckAndInsert(new Timestamp(300000), new Timestamp(250000));
            Assert.Single(second);
            Assert.Equal(190000, second[0].Pes.PTS.Ticks);
            // Takes the held 280000 records; after that the file is used up and later calls return
            // nothing.
            List<TransportPacket> rest = insert.CheckAndInsert(new Timestamp(300000), null);
            Assert.Empty(insert.CheckAndInsert(new Timestamp(900000), null));

            // The inserted packets are placed after a small recording's packets and saved over the
            // input file, so a full recording is read back.
            TsWriter ts = TsWriter.Recording(90000, 2);
            ts.Packets.AddRange(first.Concat(second).Concat(rest).Select(tp => tp.TsPacketArray));
            ts.Save(path);
            TSreader reader = new TSreader(new VideoTrack(path));
            DecodeTeletext teletext = new DecodeTeletext(reader, InsertTeletext.TeletextPid);
            // DecodeTeletext has read the stream by the time its constructor returns, so the
            // reader can be closed before the pages are checked.
            reader.Close();

            // Magazine 1 with page digits 5 and 0 becomes page 150; magazine 2 with 0 and 0
            // becomes page 200.
            Assert.Equal(new[] { 150, 200 }, teletext.Pages.Keys);
            List<TeletextPage> pages = teletext.Pages[150];
            // Of the three transmissions of page 150, the list holds the ones at 100000 and
            // 280000.
            Assert.Equal(new long[] { 100000, 280000 }, pages.Select(page => page.Pts.Ticks));
            // The German national set replaces }, ~ and |. Row 22, written with address error
            // 0x10, still lands on row 22.
            Assert.Equal(new[] { "Header", "Grüße", "aus Köln" }, new[] { pages[0].Rows[0], pages[0].Rows[20], pages[0].Rows[22] });
            // Rows not sent after a header read as empty, so the earlier page's row 22 does not
            // carry over.
            Assert.Equal(new[] { "Header 3", "Ende", "" }, new[] { pages[1].Rows[0], pages[1].Rows[20], pages[1].Rows[22] });
            // Page 200's header chose the non-German set, where # is shown as £.
            Assert.Equal("£1", teletext.Pages[200][0].Rows[1]);
            // The flag sets the direction: false steps up to the next page and true steps down.
            // Stepping down from the lowest page stays on it.
            Assert.Equal(new[] { 200, 150, 150 }, new[] { teletext.NextPage(150, false), teletext.NextPage(200, true), teletext.NextPage(150, true) });
        }

        /// <summary>
        /// A DVB subtitle segment: sync byte 0x0F, the segment type, page id 1 and a 16-bit
        /// big-endian length, followed by the data.
        /// </summary>
        static byte[] Segment(int type, params byte[] data) => new byte[] { 0x0F, (byte)type, 0, 1, (byte)(data.Length >> 8), (byte)data.Length }.Concat(data).ToArray();

        [Fact]
        public void ADisplaySetDecodesToItsRegionColoursAndPixels()
        {
            // A DVB subtitle PES data field begins with data identifier 0x20 and stream id 0, and
            // ends with the 0xFF marker added below.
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
            // The whole set goes out as one private stream 1 PES with PTS 180000, which is fed
            // packet by packet to the decoder.
            ts.Pes(0x300, 0xBD, 180000, set.ToArray());
            DecodeDvbSub decoder = new DecodeDvbSub();
            foreach (byte[] packet in ts.Packets)
                decoder.AddTP(new TransportPacket(packet, null, null));

            Assert.Equal(180000, decoder.Pts.Ticks);
            DvbSubRegion region = Assert.Single(decoder.Regions);
            Assert.Equal(new[] { 100, 400, 8, 2, 16 }, new[] { region.X, region.Y, region.Width, region.Height, region.Clut.Length });
            // Two rows of eight. The top field gives 1, then five 2s, and the rest stays 0. The
            // bottom field's 2-bit codes are widened by the default map: 3 becomes 15 and 2
            // becomes 8.
            Assert.Equal(new byte[] { 1, 2, 2, 2, 2, 2, 0, 0, 15, 8, 8, 8, 8, 0, 0, 0 }, region.Pixels);
            // Entries the CLUT segment leaves out read as 0; the two entries it defines come out
            // fully opaque.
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
                // The fingerprint packets go in after the first two packets of the recording.
                ts.Packets.InsertRange(2, packets.Select(tp => tp.TsPacketArray));
                ts.Save(marked);
                TSreader reader = new TSreader(new VideoTrack(plain));
                Assert.False(TsFingerPrint.HasFingerPrint(reader));
                reader.Close();
                reader = new TSreader(new VideoTrack(marked));
                // HasFingerPrint is checked with the first packet already read.
                // LoadFingerPrintData must leave the reader just after that packet, one packet
                // past the first sync byte.
                reader.ReadNextTP();
                Assert.True(TsFingerPrint.HasFingerPrint(reader));
                VideoTrack target = new VideoTrack(marked);
                TsFingerPrint.LoadFingerPrintData(reader, target);
                Assert.Equal(reader.FirstSyncByte + 188, reader.Position);
                reader.Close();
                Assert.Equal(track.FingerPrint, target.FingerPrint);
                // The target track was never parsed, so its audio languages can only have come
                // from the fingerprint data.
                Assert.Equal(new[] { "deu", "eng" }, target.RecordingMetadata.AudioFormat.Select(format => format.Language));
            }
            finally
            {
                // The fingerprint's metadata is kept as an XML file named after it, in the
                // Metadata folder beside the project root; it is removed even if an assertion
                // fails.
                File.Delete(Path.Combine(Path.GetDirectoryName(DVR.Basics.Paths.ProjectRoot), "Metadata", track.FingerPrint + ".xml"));
            }
        }
    }
}
