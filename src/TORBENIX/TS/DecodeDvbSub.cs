/*
 * Decodes DVB subtitles from transport packets. Packets arrive one by one through AddTP.
 * InitSegments and MakeSegments prepare and split the collected data into segments. Each segment
 * kind, whether page composition, region composition, CLUT definition or object data, has its own
 * Fetch method that takes an offset and a length for that segment.
 */
namespace TORBENIX.TS
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using DVR.Basics;
    using TORBENIX.Projects;

    /// <summary>
    /// Holds the collected bitmap data in m_bitmapSource, the presentation timestamp in m_pts and a
    /// read position in m_offset, so packets of one subtitle stream must go to a single instance in
    /// order.
    /// </summary>
    public class DecodeDvbSub
    {
        /// <summary>
        /// The PTS of the page in Regions.
        /// </summary>
        public TORBENIX.Basics.Timestamp Pts { get; private set; }

        /// <summary>
        /// The regions of the page, with their positions, pixels and colours, as the last whole
        /// display set (one PES) left it; a new list for each display set, empty when the page
        /// shows nothing.
        /// </summary>
        public List<DvbSubRegion> Regions { get; private set; } = new List<DvbSubRegion>();

        /// <summary>
        /// Adds the tp.
        /// </summary>
        /// <param name="tp">The tp.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTP(TransportPacket tp)
        {
            int start = tp.PayloadOffset;
            if (tp.HasPES)
            {
                m_bitmapSource = new BinaryList();
                m_pts = tp.Pes.PTS;
                start = tp.Pes.PayloadOffset;
                m_length = tp.Pes.PacketLength - 3 - tp.Pes.HeaderDataLength;
            }
            if (m_bitmapSource == null || start >= TransportPacket.TSPacketLength)
                return;
            m_bitmapSource.AddRange(tp.TsPacketArray, start, TransportPacket.TSPacketLength - start);
            if (m_bitmapSource.Count < m_length)
                return;
            InitSegments();
            MakeSegments();
            m_bitmapSource = null;
        }

        /// <summary>
        /// Initializes the segments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitSegments()
        {
            // data_identifier 0x20 and subtitle_stream_id 0x00, then the segments.
            m_offset = m_bitmapSource[0] == 0x20 && m_bitmapSource[1] == 0 ? 2 : m_length;
        }

        /// <summary>
        /// Makes the segments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeSegments()
        {
            // sync_byte 0x0F, segment_type, page_id, segment_length; end_of_PES_data_field_marker 0xFF.
            for (int length; m_offset + 6 <= m_length && m_bitmapSource[m_offset] == 0x0F; m_offset += 6 + length)
            {
                int type = m_bitmapSource[m_offset + 1], page = ReadPageIndex(), data = m_offset + 6;
                length = Read16(m_offset + 4);
                if (type == 0x10 && (m_pageId < 0 || page == m_pageId))
                {
                    m_pageId = page;
                    FetchPageCompositionSegment(data, length);
                }
                else if (type == 0x11)
                    FetchRegionCompositionSegment(data, length);
                else if (type == 0x12)
                    FetchClutDefinitionSegment(data, length);
                else if (type == 0x13)
                    FetchObjectDataSegment(data, length);
            }
            Pts = m_pts;
            Regions = m_page.Where(place => m_regions.ContainsKey(place[0])).Select(place =>
            {
                DvbSubRegion region = m_regions[place[0]];
                Color[] clut = m_cluts.TryGetValue(region.ClutId, out Color[][] cluts) ? cluts[region.Depth - 1] : new Color[256];
                return new DvbSubRegion { X = place[1], Y = place[2], Width = region.Width, Height = region.Height, Pixels = (byte[])region.Pixels.Clone(), Clut = clut.Take(1 << (1 << region.Depth)).ToArray() };
            }).ToList();
        }

        /// <summary>
        /// Fetches the page composition segment.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FetchPageCompositionSegment(int offset, int length)
        {
            // page_time_out, page_version_number and page_state (2: mode change, a new epoch),
            // then region_id, reserved, region_horizontal_address and region_vertical_address.
            if (((m_bitmapSource[offset + 1] >> 2) & 3) == 2)
            {
                m_regions.Clear();
                m_cluts.Clear();
            }
            m_page = new List<int[]>();
            for (int i = offset + 2; i + 6 <= offset + length; i += 6)
                m_page.Add(new[] { (int)m_bitmapSource[i], Read16(i + 2), Read16(i + 4) });
        }

        /// <summary>
        /// Fetches the region composition segment.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FetchRegionCompositionSegment(int offset, int length)
        {
            // region_id, version and region_fill_flag, width, height, level_of_compatibility and
            // depth, CLUT_id, the 8-, 4- and 2-bit fill pixel codes, then the objects: object_id,
            // object_type, provider_flag and x, y (and fore- and background codes for text).
            int id = m_bitmapSource[offset], width = Read16(offset + 2), height = Read16(offset + 4), depth = (m_bitmapSource[offset + 6] >> 2) & 7;
            if (!m_regions.TryGetValue(id, out DvbSubRegion region) || region.Width != width || region.Height != height || region.Depth != depth)
                m_regions[id] = region = new DvbSubRegion { Width = width, Height = height, Depth = depth, Pixels = new byte[width * height] };
            region.ClutId = m_bitmapSource[offset + 7];
            if ((m_bitmapSource[offset + 1] & 0x08) != 0)
            {
                int fill = depth == 3 ? m_bitmapSource[offset + 8] : depth == 2 ? m_bitmapSource[offset + 9] >> 4 : (m_bitmapSource[offset + 9] >> 2) & 3;
                for (int i = 0; i < region.Pixels.Length; i++)
                    region.Pixels[i] = (byte)fill;
            }
            region.Objects = new List<int[]>();
            for (int i = offset + 10; i + 6 <= offset + length; i += (m_bitmapSource[i + 2] >> 6) % 3 == 0 ? 6 : 8)
                region.Objects.Add(new[] { Read16(i), Read16(i + 2) & 0xFFF, Read16(i + 4) & 0xFFF });
        }

        /// <summary>
        /// Fetches the clut definition segment.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FetchClutDefinitionSegment(int offset, int length)
        {
            // CLUT_id, version, then entries: CLUT_entry_id, the 2-, 4- and 8-bit CLUT flags,
            // full_range_flag and Y, Cr, Cb, T in 8 bits each (else 6, 4, 4 and 2 bits). Y 0 is
            // transparent.
            if (!m_cluts.TryGetValue(m_bitmapSource[offset], out Color[][] clut))
                m_cluts[m_bitmapSource[offset]] = clut = new[] { new Color[256], new Color[256], new Color[256] };
            for (int i = offset + 2; i + 4 <= offset + length; )
            {
                int entry = m_bitmapSource[i], flags = m_bitmapSource[i + 1], y, cr, cb, t;
                if ((flags & 1) != 0)
                {
                    y = m_bitmapSource[i + 2]; cr = m_bitmapSource[i + 3]; cb = m_bitmapSource[i + 4]; t = m_bitmapSource[i + 5];
                    i += 6;
                }
                else
                {
                    int value = Read16(i + 2);
                    y = (value >> 10) << 2; cr = ((value >> 6) & 15) << 4; cb = ((value >> 2) & 15) << 4; t = (value & 3) * 85;
                    i += 4;
                }
                Color colour = y == 0 ? Color.FromArgb(0) : Color.FromArgb(255 - t, Clip(y + 1.402 * (cr - 128)), Clip(y - 0.344136 * (cb - 128) - 0.714136 * (cr - 128)), Clip(y + 1.772 * (cb - 128)));
                for (int depth = 0; depth < 3; depth++)
                    if ((flags & (0x80 >> depth)) != 0)
                        clut[depth][entry] = colour;
            }
        }

        static int Clip(double value)
        {
            return (int)System.Math.Max(0, System.Math.Min(255, System.Math.Round(value)));
        }

        /// <summary>
        /// Fetches the object data segment.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FetchObjectDataSegment(int offset, int length)
        {
            // object_id, version, object_coding_method (0: pixels; 1, characters, is not drawn)
            // and non_modifying_colour_flag, then the lengths of the top and bottom field data.
            int id = Read16(offset), top = Read16(offset + 3), bottom = Read16(offset + 5);
            if (((m_bitmapSource[offset + 2] >> 2) & 3) != 0)
                return;
            bool nonModifying = (m_bitmapSource[offset + 2] & 2) != 0;
            foreach (DvbSubRegion region in m_regions.Values)
                foreach (int[] place in region.Objects.Where(o => o[0] == id))
                {
                    DrawField(region, place[1], place[2], offset + 7, top, nonModifying);
                    // Without bottom field data the top field's lines serve both.
                    DrawField(region, place[1], place[2] + 1, offset + 7 + (bottom > 0 ? top : 0), bottom > 0 ? bottom : top, nonModifying);
                }
        }

        /// <summary>
        /// The pixel-data sub-blocks of one field into every other line of the region from x, y:
        /// 2-, 4- and 8-bit code strings (0x10 to 0x12), map tables (0x20 to 0x22), end of line (0xF0).
        /// </summary>
        void DrawField(DvbSubRegion region, int x0, int y, int offset, int length, bool nonModifying)
        {
            int[] map24 = { 0, 7, 8, 15 }, map28 = { 0x00, 0x77, 0x88, 0xFF }, map48 = Enumerable.Range(0, 16).Select(n => n * 0x11).ToArray();
            int x = x0, bit = 0, regionBits = 1 << region.Depth;
            int Bits(int count)
            {
                int value = 0;
                for (; count > 0; count--, bit++)
                    value = (value << 1) | ((m_bitmapSource[bit >> 3] >> (7 - (bit & 7))) & 1);
                return value;
            }
            for (int i = offset; i < offset + length; )
            {
                int type = m_bitmapSource[i++];
                bit = i * 8;
                if (type >= 0x20 && type <= 0x22)
                {
                    int[] map = type == 0x20 ? map24 : type == 0x21 ? map28 : map48;
                    for (int n = 0; n < map.Length; n++)
                        map[n] = Bits(type == 0x20 ? 4 : 8);
                }
                else if (type == 0xF0)
                {
                    x = x0;
                    y += 2;
                }
                for (int bits = 2 << (type - 0x10); type >= 0x10 && type <= 0x12; )
                {
                    int run = 1, code = Bits(bits);
                    if (code == 0 && bits == 2)
                    {
                        if (Bits(1) == 1) { run = Bits(3) + 3; code = Bits(2); }
                        else if (Bits(1) == 0)
                            switch (Bits(2))
                            {
                                case 0: run = 0; break;
                                case 1: run = 2; break;
                                case 2: run = Bits(4) + 12; code = Bits(2); break;
                                default: run = Bits(8) + 29; code = Bits(2); break;
                            }
                    }
                    else if (code == 0 && bits == 4)
                    {
                        if (Bits(1) == 0) { run = Bits(3); run += run == 0 ? 0 : 2; }
                        else if (Bits(1) == 0) { run = Bits(2) + 4; code = Bits(4); }
                        else
                            switch (Bits(2))
                            {
                                case 0: run = 1; break;
                                case 1: run = 2; break;
                                case 2: run = Bits(4) + 9; code = Bits(4); break;
                                default: run = Bits(8) + 25; code = Bits(4); break;
                            }
                    }
                    else if (code == 0 && Bits(1) == 0)
                        run = Bits(7);
                    else if (code == 0)
                    {
                        run = Bits(7);
                        code = Bits(8);
                    }
                    if (run == 0)
                        break;
                    int pixel = bits >= regionBits ? code : bits == 2 ? (regionBits == 4 ? map24[code] : map28[code]) : map48[code];
                    for (; run > 0; run--, x++)
                        if (x < region.Width && y < region.Height && !(nonModifying && code == 1))
                            region.Pixels[y * region.Width + x] = (byte)pixel;
                }
                i = type >= 0x10 && type <= 0x22 ? (bit + 7) >> 3 : i;
            }
        }

        /// <summary>
        /// Reads the page index.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int ReadPageIndex()
        {
            // page_id of the segment at m_offset.
            return Read16(m_offset + 2);
        }

        int Read16(int index)
        {
            return (m_bitmapSource[index] << 8) | m_bitmapSource[index + 1];
        }

        /// <summary>
        /// Buffer that collects the subtitle data taken from the packets passed to AddTP.
        /// </summary>
        BinaryList m_bitmapSource;
        TORBENIX.Basics.Timestamp m_pts;
        int m_offset;
        int m_length;
        int m_pageId = -1;
        List<int[]> m_page = new List<int[]>();
        readonly Dictionary<int, DvbSubRegion> m_regions = new Dictionary<int, DvbSubRegion>();
        readonly Dictionary<int, Color[][]> m_cluts = new Dictionary<int, Color[][]>();
    }
}
