/*
 * The header of a PES packet (ISO/IEC 13818-1, 2.4.3.6) that starts at an offset in a buffer, such
 * as the payload of a transport packet whose payload_unit_start_indicator is set. The buffer is
 * kept, so setting StreamId writes the new stream_id into it.
 */
using TORBENIX.Basics;

namespace DVR.Basics
{
    public class PES
    {
        readonly byte[] data;
        readonly int offset;

        /// <param name="relaxed">Also accept a header without a PTS (audio PES checked in the relaxed mode).</param>
        public PES(byte[] data, int offset, bool relaxed)
        {
            this.data = data;
            this.offset = offset;
            if (offset + 6 > data.Length || data[offset] != 0 || data[offset + 1] != 0 || data[offset + 2] != 1)
                return;
            PacketLength = (data[offset + 4] << 8) | data[offset + 5];
            PayloadOffset = offset + 6;
            if (HasOptionalHeader(data[offset + 3]))
            {
                if (offset + 9 > data.Length || (data[offset + 6] & 0xC0) != 0x80)
                    return;
                PtsDtsFlags = data[offset + 7] >> 6;
                HeaderDataLength = data[offset + 8];
                PayloadOffset = offset + 9 + HeaderDataLength;
                if ((PtsDtsFlags & 2) != 0 && offset + 14 <= data.Length)
                    PTS = ReadTimestamp(offset + 9);
                if (PtsDtsFlags == 3 && offset + 19 <= data.Length)
                    DTS = ReadTimestamp(offset + 14);
            }
            IsValid = relaxed || PTS != null || !HasOptionalHeader(StreamId);
        }

        /// <summary>True when the start code is there, the header is whole and, unless relaxed, carries a PTS.</summary>
        public bool IsValid { get; }

        public byte StreamId
        {
            get { return data[offset + 3]; }
            set { data[offset + 3] = value; }
        }

        /// <summary>PES_packet_length: the bytes after this field, 0 for an unbounded video PES.</summary>
        public int PacketLength { get; }

        /// <summary>PTS_DTS_flags, see TORBENIX.TS.PTS_DTS_flag.</summary>
        public int PtsDtsFlags { get; }

        public int HeaderDataLength { get; }

        /// <summary>Index in the buffer of the first elementary-stream byte.</summary>
        public int PayloadOffset { get; }

        /// <summary>Null when the header carries none.</summary>
        public Timestamp PTS { get; }

        public Timestamp DTS { get; }

        /// <summary>program_stream_map, padding, private_stream_2, ECM, EMM, DSMCC, type E and directory have no optional header.</summary>
        static bool HasOptionalHeader(byte streamId)
        {
            switch (streamId)
            {
                case 0xBC: case 0xBE: case 0xBF: case 0xF0: case 0xF1: case 0xF2: case 0xF8: case 0xFF:
                    return false;
            }
            return true;
        }

        /// <summary>33 bits spread over 5 bytes with marker bits.</summary>
        Timestamp ReadTimestamp(int i)
        {
            long t = ((long)(data[i] >> 1) & 7) << 30 | (long)data[i + 1] << 22 | (long)(data[i + 2] >> 1) << 15 | (long)data[i + 3] << 7 | (long)(data[i + 4] >> 1);
            return new Timestamp(t);
        }
    }
}
