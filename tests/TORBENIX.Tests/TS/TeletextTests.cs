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
    public class TeletextTests : IDisposable
    {
        static readonly byte[] Hamming = { 0x15, 0x02, 0x49, 0x5E, 0x64, 0x73, 0x38, 0x2F, 0xD0, 0xC7, 0x8C, 0x9B, 0xA1, 0xB6, 0xFD, 0xEA };
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        readonly List<byte> file = new List<byte>();

        public TeletextTests() { Directory.CreateDirectory(folder); }

        public void Dispose() => Directory.Delete(folder, true);

        static byte Reverse(int value) => (byte)Enumerable.Range(0, 8).Sum(bit => (value >> bit & 1) << (7 - bit));

        /// <summary>A character with its odd parity bit.</summary>
        static byte Odd(char c) => (byte)(c | (Enumerable.Range(0, 7).Sum(bit => c >> bit & 1) + 1) % 2 << 7);

        /// <summary>A record of InsertTeletext's file: the PTS and one data unit with a line of packet X/packet.</summary>
        void Line(long pts, int magazine, int packet, IEnumerable<byte> data, int addressError = 0)
        {
            file.AddRange(BitConverter.GetBytes(pts));
            file.AddRange(new byte[] { 0x02, 0x2C, 0xE0, 0xE4, (byte)(Reverse(Hamming[magazine | (packet & 1) << 3]) ^ addressError), Reverse(Hamming[packet >> 1]) });
            file.AddRange(data.Select(b => Reverse(b)));
        }

        void Header(long pts, int magazine, int tens, int units, bool german, string text) =>
            Line(pts, magazine, 0, new[] { Hamming[units], Hamming[tens], Hamming[0], Hamming[0], Hamming[0], Hamming[0], Hamming[0], Hamming[german ? 8 : 0] }.Concat(text.PadRight(32).Select(Odd)));

        void Row(long pts, int magazine, int row, string text, int addressError = 0) => Line(pts, magazine, row, text.PadRight(40).Select(Odd), addressError);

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
            List<TransportPacket> first = insert.CheckAndInsert(new Timestamp(150000), null);
            Assert.Equal(2, first.Count);
            Assert.True(first[0].PayloadUnitStartIndicator && !first[1].PayloadUnitStartIndicator);
            Assert.Equal(new long[] { 100000, 368 - 6, 0x24 }, new long[] { first[0].Pes.PTS.Ticks, first[0].Pes.PacketLength, first[0].Pes.HeaderDataLength });
            List<TransportPacket> second = insert.CheckAndInsert(new Timestamp(300000), new Timestamp(250000));
            Assert.Single(second);
            Assert.Equal(190000, second[0].Pes.PTS.Ticks);
            List<TransportPacket> rest = insert.CheckAndInsert(new Timestamp(300000), null);
            Assert.Empty(insert.CheckAndInsert(new Timestamp(900000), null));

            TsWriter ts = TsWriter.Recording(90000, 2);
            ts.Packets.AddRange(first.Concat(second).Concat(rest).Select(tp => tp.TsPacketArray));
            ts.Save(path);
            TSreader reader = new TSreader(new VideoTrack(path));
            DecodeTeletext teletext = new DecodeTeletext(reader, InsertTeletext.TeletextPid);
            reader.Close();

            Assert.Equal(new[] { 150, 200 }, teletext.Pages.Keys);
            List<TeletextPage> pages = teletext.Pages[150];
            Assert.Equal(new long[] { 100000, 280000 }, pages.Select(page => page.Pts.Ticks));
            Assert.Equal(new[] { "Header", "Grüße", "aus Köln" }, new[] { pages[0].Rows[0], pages[0].Rows[20], pages[0].Rows[22] });
            Assert.Equal(new[] { "Header 3", "Ende", "" }, new[] { pages[1].Rows[0], pages[1].Rows[20], pages[1].Rows[22] });
            Assert.Equal("£1", teletext.Pages[200][0].Rows[1]);
            Assert.Equal(new[] { 200, 150, 150 }, new[] { teletext.NextPage(150, false), teletext.NextPage(200, true), teletext.NextPage(150, true) });
        }
    }
}
