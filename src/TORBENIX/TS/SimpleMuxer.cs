/*
 * Builds transport packets from a payload. SetDataPayload takes the payload bytes into the
 * instance field. CreateTransportPackets then takes the PID, the starting continuity counter, an
 * optional adaptation field with PCR and an optional PES header with stream id, PTS and DTS. The
 * private static CreatePESPaketHeader builds the video PES header bytes.
 */
namespace TORBENIX.TS
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using DVR.Basics;
    using TORBENIX.Basics;

    /// <summary>
    /// Dieser Klasse  die Transport-Pakete (mit Header-Informationen)
    /// </summary>
    public class SimpleMuxer
    {
        /// <summary>
        /// Sets the data payload.
        /// </summary>
        /// <param name="payload">The payload.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDataPayload(byte[] payload)
        {
            this.payload = payload;
        }

        /// <summary>
        /// Creates the transport packets.
        /// </summary>
        /// <param name="pid">The pid.</param>
        /// <param name="startCC">The start CC.</param>
        /// <param name="hasAdaptField">if set to <c>true</c> [has adapt field].</param>
        /// <param name="pcr">The PCR.</param>
        /// <param name="hasPes">if set to <c>true</c> [has PES].</param>
        /// <param name="streamId">The stream id.</param>
        /// <param name="calcPesLength">if set to <c>true</c> [calc PES length].</param>
        /// <param name="pts">The PTS.</param>
        /// <param name="dts">The DTS.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TransportPacket> CreateTransportPackets(long pid, short startCC, bool hasAdaptField, Timestamp pcr, bool hasPes, int streamId, bool calcPesLength, Timestamp pts, Timestamp dts)
        {
            // The PES header (when hasPes) and the payload fill the packets one after the other; the
            // PCR goes into an adaptation field of the first packet and the last one is stuffed up
            // with adaptation field bytes. The 4-bit continuity counter wraps from 15 back to 0.
            List<byte> data = new List<byte>();
            if (hasPes)
            {
                long ticks = pts == null ? 0 : pts.Ticks;
                byte[] header = CreatePESPaketHeader((short)streamId, payload.Length, calcPesLength ? 1 : 0, pts == null ? 0 : 1, dts == null ? 0 : 1, (int)(ticks >> 30), (int)(ticks & 0x3FFFFFFF));
                if (dts != null)
                    WriteTimestamp(header, 14, 1, dts.Ticks);
                data.AddRange(header);
            }
            data.AddRange(payload);
            List<TransportPacket> packets = new List<TransportPacket>();
            int offset = 0;
            do
            {
                bool withPcr = offset == 0 && hasAdaptField && pcr != null;
                int field = withPcr ? 8 : 0, count = Math.Min(data.Count - offset, 184 - field);
                field = 184 - count;
                byte[] a = new byte[TransportPacket.TSPacketLength];
                a[0] = TransportPacket.SyncByte;
                a[1] = (byte)((offset == 0 && hasPes ? 0x40 : 0) | ((pid >> 8) & 0x1F));
                a[2] = (byte)pid;
                a[3] = (byte)((field > 0 ? 0x30 : 0x10) | ((startCC + packets.Count) & 0x0F));
                if (field > 0)
                {
                    a[4] = (byte)(field - 1);
                    for (int i = 5; i < 4 + field; i++)
                        a[i] = 0xFF;
                    if (field > 1)
                        a[5] = (byte)(withPcr ? 0x10 : 0);
                }
                data.CopyTo(offset, a, 4 + field, count);
                TransportPacket tp = new TransportPacket(a, null, null);
                if (withPcr)
                    tp.PCR = pcr;
                packets.Add(tp);
                offset += count;
            }
            while (offset < data.Count);
            return packets;
        }

        /// <summary>
        /// Createss the PES paket header.
        /// Nur für Video
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static byte[] CreatePESPaketHeader(short streamId, int payloadLen, int calcPesLength, int ptsBit, int dtsBit, int pts1, int pts2)
        {
            // pts1 holds bits 32 to 30 of the 33-bit PTS, pts2 bits 29 to 0. A DTS field (dtsBit)
            // carries the PTS until the caller writes the DTS into it (WriteTimestamp at 14). A
            // calcPesLength of 0 leaves PES_packet_length 0 (unbounded video), else it counts payloadLen.
            return PesHeader(streamId, calcPesLength == 0 ? 0 : 3 + 5 * (ptsBit + dtsBit) + payloadLen, ptsBit, dtsBit, ((long)pts1 << 30) | (uint)pts2, 0);
        }

        /// <summary>
        /// A PES header (ISO/IEC 13818-1, 2.4.3.6): start code, stream_id, PES_packet_length,
        /// PTS_DTS_flags, PES_header_data_length, the PTS (and a DTS equal to it) and stuffing
        /// bytes.
        /// </summary>
        internal static byte[] PesHeader(int streamId, int pesPacketLength, int ptsBit, int dtsBit, long pts, int stuffing)
        {
            byte[] header = new byte[9 + 5 * (ptsBit + dtsBit) + stuffing];
            header[2] = 1;
            header[3] = (byte)streamId;
            header[4] = (byte)(pesPacketLength >> 8);
            header[5] = (byte)pesPacketLength;
            header[6] = 0x80;
            header[7] = (byte)((ptsBit << 7) | (dtsBit << 6));
            header[8] = (byte)(header.Length - 9);
            if (ptsBit != 0)
                WriteTimestamp(header, 9, 2 + dtsBit, pts);
            if (dtsBit != 0)
                WriteTimestamp(header, 14, 1, pts);
            for (int i = header.Length - stuffing; i < header.Length; i++)
                header[i] = 0xFF;
            return header;
        }

        /// <summary>
        /// Writes a 33-bit timestamp with its 4-bit prefix (2 PTS only, 3 PTS before a DTS, 1 DTS)
        /// and marker bits into the 5 bytes at index.
        /// </summary>
        internal static void WriteTimestamp(byte[] a, int index, int prefix, long t)
        {
            a[index] = (byte)((prefix << 4) | ((int)(t >> 29) & 0x0E) | 1);
            a[index + 1] = (byte)(t >> 22);
            a[index + 2] = (byte)((t >> 14) | 1);
            a[index + 3] = (byte)(t >> 7);
            a[index + 4] = (byte)((t << 1) | 1);
        }

        /// <summary>
        /// Payload bytes kept by this instance, so calls on one instance share them.
        /// </summary>
        byte[] payload;
    }
}
