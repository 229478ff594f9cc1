/*
 * Decodes EBU teletext (ETSI EN 300 472 in the PES, ETSI EN 300 706 for the lines) of one PID of a
 * recording into pages: packets X/0 (the page header) to X/25 of each magazine, addresses and page
 * numbers Hamming 8/4 coded, text with odd parity in the Latin G0 set (English or German national
 * option). A page ends when the next header of its magazine comes (or of any magazine in serial
 * mode). Used by the Teletext dialog to page through a recording's teletext.
 */
namespace TORBENIX.TS
{
    using System.Collections.Generic;
    using System.Linq;
    using DVR.Basics;
    using TORBENIX.Basics;

    public class DecodeTeletext
    {
        /// <summary>The Hamming 8/4 code words of the nibbles 0 to 15, first transmitted bit lowest.</summary>
        static readonly byte[] Hamming = { 0x15, 0x02, 0x49, 0x5E, 0x64, 0x73, 0x38, 0x2F, 0xD0, 0xC7, 0x8C, 0x9B, 0xA1, 0xB6, 0xFD, 0xEA };
        const string NationalPositions = "#$@[\\]^_`{|}~";
        const string English = "£$@←½→↑#—¼‖¾÷";
        const string German = "#$§ÄÖÜ^_°äöüß";

        readonly TeletextPage[] current = new TeletextPage[8];
        readonly bool[] german = new bool[8];
        BinaryList pes;
        Timestamp pts;

        /// <summary>
        /// Reads the reader's packets from its position to the end and decodes those of the PID.
        /// </summary>
        public DecodeTeletext(TSreader reader, long pid)
        {
            for (TransportPacket tp; (tp = reader.ReadNextTP()) != null; )
                if (tp.PID == pid)
                    AddTP(tp);
            DecodePes();
            for (int magazine = 0; magazine < 8; magazine++)
                EndPage(magazine);
        }

        /// <summary>
        /// The pages by number, each with its different contents (rows 1 to 25) in the order in
        /// which they first appeared.
        /// </summary>
        public SortedDictionary<int, List<TeletextPage>> Pages { get; } = new SortedDictionary<int, List<TeletextPage>>();

        /// <summary>The number of the next page after number (before it when back); number itself when there is none.</summary>
        public int NextPage(int number, bool back)
        {
            IEnumerable<int> numbers = back ? Pages.Keys.Reverse().Where(n => n < number) : Pages.Keys.Where(n => n > number);
            return numbers.DefaultIfEmpty(number).First();
        }

        void AddTP(TransportPacket tp)
        {
            int start = tp.PayloadOffset;
            if (tp.HasPES)
            {
                DecodePes();
                pes = new BinaryList();
                pts = tp.Pes.PTS;
                start = tp.Pes.PayloadOffset;
            }
            if (pes != null && start < TransportPacket.TSPacketLength)
                pes.AddRange(tp.TsPacketArray, start, TransportPacket.TSPacketLength - start);
        }

        /// <summary>The data units of an EBU data PES (data_identifier 0x10 to 0x1F): teletext (0x02) and subtitle (0x03) lines.</summary>
        void DecodePes()
        {
            if (pes == null || pes.Count == 0 || (pes[0] & 0xF0) != 0x10)
                return;
            for (int i = 1; i + 46 <= pes.Count; i += 2 + pes[i + 1])
                if ((pes[i] == 0x02 || pes[i] == 0x03) && pes[i + 1] == 0x2C && pes[i + 3] == 0xE4)
                    DecodePacket(pes.GetRange(i + 4, 42).Select(Reverse).ToArray());
            pes = null;
        }

        /// <summary>One packet: the magazine and packet address, then a header or a row of the magazine's page.</summary>
        void DecodePacket(byte[] b)
        {
            int address0 = Decode(b[0]), address1 = Decode(b[1]);
            if (address0 < 0 || address1 < 0)
                return;
            int magazine = address0 & 7, packet = (address0 >> 3) | (address1 << 1);
            if (packet == 0)
            {
                int units = Decode(b[2]), tens = Decode(b[3]), control = Decode(b[9]);
                // C11 (serial mode): a header ends the pages of all magazines.
                for (int m = 0; m < 8; m++)
                    if (m == magazine || (control & 1) == 1)
                        EndPage(m);
                if (units < 0 || units > 9 || tens < 0 || tens > 9)
                    return;
                // National option C12 C13 C14 = 0 0 1: German.
                german[magazine] = (control & 0x0E) == 0x08;
                current[magazine] = new TeletextPage((magazine == 0 ? 8 : magazine) * 100 + tens * 10 + units, pts);
                current[magazine].Rows[0] = Text(b, 10, german[magazine]);
            }
            else if (packet <= 25 && current[magazine] != null)
                current[magazine].Rows[packet] = Text(b, 2, german[magazine]);
        }

        void EndPage(int magazine)
        {
            TeletextPage page = current[magazine];
            current[magazine] = null;
            if (page == null)
                return;
            if (!Pages.TryGetValue(page.Number, out List<TeletextPage> pages))
                Pages[page.Number] = pages = new List<TeletextPage>();
            if (!pages.Any(p => p.Rows.Skip(1).SequenceEqual(page.Rows.Skip(1))))
                pages.Add(page);
        }

        /// <summary>Characters with odd parity from start to the end of the packet; control codes and parity errors become spaces.</summary>
        static string Text(byte[] b, int start, bool german)
        {
            char[] text = new char[b.Length - start];
            for (int i = 0; i < text.Length; i++)
            {
                int value = b[start + i], parity = value ^ (value >> 4);
                parity ^= parity >> 2;
                char c = (char)(value & 0x7F);
                int national = NationalPositions.IndexOf(c);
                text[i] = ((parity ^ (parity >> 1)) & 1) == 0 || c < ' ' ? ' ' : national >= 0 ? (german ? German : English)[national] : c;
            }
            return new string(text).TrimEnd();
        }

        /// <summary>The nibble of a Hamming 8/4 byte, one wrong bit corrected; -1 when two bits are wrong.</summary>
        static int Decode(byte value)
        {
            for (int nibble = 0; nibble < 16; nibble++)
            {
                int diff = value ^ Hamming[nibble], bits = 0;
                for (; diff != 0; diff &= diff - 1)
                    bits++;
                if (bits <= 1)
                    return nibble;
            }
            return -1;
        }

        /// <summary>EN 300 472 sends each byte's first transmitted bit highest; EN 300 706 counts it lowest.</summary>
        static byte Reverse(byte value)
        {
            int reversed = 0;
            for (int bit = 0; bit < 8; bit++)
                reversed |= ((value >> bit) & 1) << (7 - bit);
            return (byte)reversed;
        }
    }
}
