/*
 * Writes small MPEG transport streams for the tests: packets with PCRs, PAT and PMT sections with
 * their CRC, PES packets with PTS (and DTS), and the file in TS or M2TS form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TORBENIX.Tests.TS
{
    public class TsWriter
    {
        public const long Wrap = 1L << 33;
        readonly Dictionary<int, int> counters = new Dictionary<int, int>();

        public List<byte[]> Packets { get; } = new List<byte[]>();

        /// <summary>One packet; an adaptation field (with the PCR when pcr >= 0) fills what the payload leaves.</summary>
        public byte[] Packet(int pid, bool start, byte[] payload, long pcr = -1)
        {
            byte[] a = new byte[188];
            int count = payload.Length, cc = counters.TryGetValue(pid, out int c) ? c : 0;
            bool af = count < 184 || pcr >= 0;
            if (count > 0)
                counters[pid] = (cc + 1) & 15;
            a[0] = 0x47;
            a[1] = (byte)((start ? 0x40 : 0) | pid >> 8);
            a[2] = (byte)pid;
            a[3] = (byte)((af ? 0x20 : 0) | (count > 0 ? 0x10 : 0) | cc);
            if (af)
            {
                a[4] = (byte)(183 - count);
                for (int i = 5; i < 188 - count; i++)
                    a[i] = 0xFF;
                if (a[4] > 0)
                    a[5] = (byte)(pcr >= 0 ? 0x10 : 0);
                if (pcr >= 0)
                {
                    pcr &= Wrap - 1;
                    a[6] = (byte)(pcr >> 25); a[7] = (byte)(pcr >> 17); a[8] = (byte)(pcr >> 9); a[9] = (byte)(pcr >> 1);
                    a[10] = (byte)((pcr & 1) << 7 | 0x7E); a[11] = 0;
                }
            }
            payload.CopyTo(a, 188 - count);
            Packets.Add(a);
            return a;
        }

        /// <summary>Data starting a payload unit, over as many packets as it needs; the PCR goes into the first.</summary>
        public void Write(int pid, byte[] data, long pcr = -1)
        {
            int offset = 0;
            do
            {
                int n = Math.Min(data.Length - offset, offset == 0 && pcr >= 0 ? 176 : 184);
                Packet(pid, offset == 0, data.Skip(offset).Take(n).ToArray(), offset == 0 ? pcr : -1);
                offset += n;
            }
            while (offset < data.Length);
        }

        /// <summary>A long PSI section (pointer field, header, body, CRC_32) of the table and id.</summary>
        public void Section(int pid, int tableId, int idExtension, byte[] body)
        {
            List<byte> s = new List<byte> { (byte)tableId, 0, 0, (byte)(idExtension >> 8), (byte)idExtension, 0xC1, 0, 0 };
            s.AddRange(body);
            int length = s.Count + 1;
            s[1] = (byte)(0xB0 | length >> 8);
            s[2] = (byte)length;
            uint crc = 0xFFFFFFFF;
            foreach (byte b in s)
                for (int i = 7; i >= 0; i--)
                    crc = ((crc >> 31) ^ (uint)(b >> i & 1)) != 0 ? crc << 1 ^ 0x04C11DB7 : crc << 1;
            s.AddRange(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc });
            s.Insert(0, 0);
            Write(pid, s.ToArray());
        }

        public void Pat(int program, int pmtPid) => Section(0, 0, 1, new[] { (byte)(program >> 8), (byte)program, (byte)(0xE0 | pmtPid >> 8), (byte)pmtPid });

        public void Pmt(int pmtPid, int program, int pcrPid, params (int type, int pid, byte[] descriptors)[] streams)
        {
            List<byte> body = new List<byte> { (byte)(0xE0 | pcrPid >> 8), (byte)pcrPid, 0xF0, 0 };
            foreach (var stream in streams)
            {
                body.AddRange(new[] { (byte)stream.type, (byte)(0xE0 | stream.pid >> 8), (byte)stream.pid, (byte)(0xF0 | stream.descriptors.Length >> 8), (byte)stream.descriptors.Length });
                body.AddRange(stream.descriptors);
            }
            Section(pmtPid, 2, program, body.ToArray());
        }

        public static byte[] Descriptor(int tag, params byte[] data) => new[] { (byte)tag, (byte)data.Length }.Concat(data).ToArray();

        public static byte[] Language(string code) => Descriptor(0x0A, (byte)code[0], (byte)code[1], (byte)code[2], 0);

        /// <summary>A PES packet with a PTS (and a DTS when dts >= 0) and length bytes of payload.</summary>
        public void Pes(int pid, byte streamId, long pts, int length, long pcr = -1, long dts = -1)
        {
            List<byte> pes = new List<byte> { 0, 0, 1, streamId, 0, 0, 0x80, (byte)(dts >= 0 ? 0xC0 : 0x80), (byte)(dts >= 0 ? 10 : 5) };
            pes.AddRange(Timestamp(dts >= 0 ? 3 : 2, pts));
            if (dts >= 0)
                pes.AddRange(Timestamp(1, dts));
            pes.AddRange(Enumerable.Repeat((byte)0x55, length));
            pes[4] = (byte)((pes.Count - 6) >> 8);
            pes[5] = (byte)(pes.Count - 6);
            Write(pid, pes.ToArray(), pcr);
        }

        /// <summary>A PES packet with a PTS and the data as payload.</summary>
        public void Pes(int pid, byte streamId, long pts, byte[] data)
        {
            List<byte> pes = new List<byte> { 0, 0, 1, streamId, (byte)((data.Length + 8) >> 8), (byte)(data.Length + 8), 0x80, 0x80, 5 };
            pes.AddRange(Timestamp(2, pts));
            pes.AddRange(data);
            Write(pid, pes.ToArray());
        }

        static byte[] Timestamp(int prefix, long t)
        {
            t &= Wrap - 1;
            return new[] { (byte)(prefix << 4 | (int)(t >> 29 & 0x0E) | 1), (byte)(t >> 22), (byte)(t >> 14 | 1), (byte)(t >> 7), (byte)(t << 1 | 1) };
        }

        /// <summary>
        /// A recording: PAT (program 1, PMT PID 0x100), PMT with MPEG-2 video 0x200 (the PCR PID),
        /// AC-3 0x201 "deu", MPEG audio 0x202 "eng" and teletext 0x203 "deu"; then per frame (40 ms)
        /// a video PES with PTS and a PCR 100 ms earlier, an AC-3, an MPEG audio and a teletext PES.
        /// </summary>
        public static TsWriter Recording(long firstPts, int frames)
        {
            TsWriter ts = new TsWriter();
            ts.Pat(1, 0x100);
            ts.Pmt(0x100, 1, 0x200, (0x02, 0x200, new byte[0]), (0x06, 0x201, Descriptor(0x6A, 0).Concat(Language("deu")).ToArray()),
                (0x03, 0x202, Language("eng")), (0x06, 0x203, Descriptor(0x56, (byte)'d', (byte)'e', (byte)'u', 0x11, 0x50)));
            for (int frame = 0; frame < frames; frame++)
            {
                long pts = firstPts + frame * 3600;
                ts.Pes(0x200, 0xE0, pts, 400, pts - 9000);
                ts.Pes(0x201, 0xBD, pts, 100);
                ts.Pes(0x202, 0xC0, pts, 100);
                ts.Pes(0x203, 0xBD, pts, 100);
            }
            return ts;
        }

        static readonly byte[] Hamming = { 0x15, 0x02, 0x49, 0x5E, 0x64, 0x73, 0x38, 0x2F, 0xD0, 0xC7, 0x8C, 0x9B, 0xA1, 0xB6, 0xFD, 0xEA };

        static byte Reverse(int value) => (byte)Enumerable.Range(0, 8).Sum(bit => (value >> bit & 1) << (7 - bit));

        /// <summary>A character with its odd parity bit.</summary>
        static byte Odd(char c) => (byte)(c | (Enumerable.Range(0, 7).Sum(bit => c >> bit & 1) + 1) % 2 << 7);

        /// <summary>An EBU teletext data unit (EN 300 472) with a line of packet X/packet; addressError flips bits of the address.</summary>
        static byte[] TeletextLine(int magazine, int packet, IEnumerable<byte> data, int addressError = 0) =>
            new byte[] { 0x02, 0x2C, 0xE0, 0xE4, (byte)(Reverse(Hamming[magazine | (packet & 1) << 3]) ^ addressError), Reverse(Hamming[packet >> 1]) }.Concat(data.Select(b => Reverse(b))).ToArray();

        public static byte[] TeletextHeader(int magazine, int tens, int units, bool german, string text) =>
            TeletextLine(magazine, 0, new[] { Hamming[units], Hamming[tens], Hamming[0], Hamming[0], Hamming[0], Hamming[0], Hamming[0], Hamming[german ? 8 : 0] }.Concat(text.PadRight(32).Select(Odd)));

        public static byte[] TeletextRow(int magazine, int row, string text, int addressError = 0) => TeletextLine(magazine, row, text.PadRight(40).Select(Odd), addressError);

        /// <summary>Bytes of a string of bits ('0', '1'; others are skipped), MSB first, the last byte filled with zeros.</summary>
        public static byte[] Bits(string bits)
        {
            string b = new string(bits.Where(c => c == '0' || c == '1').ToArray());
            return Enumerable.Range(0, (b.Length + 7) / 8).Select(i => Convert.ToByte(b.Substring(i * 8, Math.Min(8, b.Length - i * 8)).PadRight(8, '0'), 2)).ToArray();
        }

        /// <summary>The packets, in M2TS form each after a 4-byte arrival time stamp.</summary>
        public byte[] ToArray(bool m2ts = false) =>
            Packets.SelectMany((packet, n) => m2ts ? BitConverter.GetBytes(n * 1000 & 0x3FFFFFFF).Reverse().Concat(packet) : packet).ToArray();

        public void Save(string path, bool m2ts = false) => File.WriteAllBytes(path, ToArray(m2ts));
    }
}
