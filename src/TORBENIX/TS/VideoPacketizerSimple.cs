/*
 * Splits one transport packet of video into a list of packets ready to send, using
 * RemoveAdaptionField. Both members are static, so no state is kept between calls.
 * CreatePESPaketHeaderVideo is private and builds the PES header bytes for one video payload from
 * a stream id, a payload length, PTS and DTS flags and two PTS parts.
 */
namespace TORBENIX.TS
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using DVR.Basics;

    /// <summary>
    /// Dieser Klasse teilt die ursprünglichen Pakete 
    /// auf sendgerechte auf
    /// </summary>
    /// <remarks>
    /// Mit Ausnahmen sollten die PES-Header Informationen übereinstimmen.
    /// </remarks>
    public class VideoPacketizerSimple
    {
        /// <summary>
        /// Teilt das Paket in passende Teile auf.
        /// </summary>
        /// <param name="tp">The tp.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TransportPacket> RemoveAdaptionField(TransportPacket tp)
        {
            // The PES header keeps its stream id, PTS and DTS.
            return RemoveAdaptionField(tp, (pes, count) => CreatePESPaketHeaderVideo(pes.StreamId, count, pes.PTS == null ? 0 : 1, pes.DTS == null ? 0 : 1,
                (int)(pes.PTS?.Ticks >> 30 ?? 0), (int)(pes.PTS?.Ticks & 0x3FFFFFFF ?? 0)));
        }

        /// <summary>
        /// The packets that carry tp's bytes without its adaptation field: a PCR moves into a
        /// PCR-only packet before it, and a PES header that starts in tp is made anew by pesHeader
        /// (from the PES and the count of its elementary stream bytes in tp) with the freed bytes
        /// as stuffing. Where that stuffing passes the 32 bytes a PES header may hold, or no PES
        /// header starts in tp, the packet keeps its adaptation field (stuffing only).
        /// </summary>
        internal static List<TransportPacket> RemoveAdaptionField(TransportPacket tp, Func<PES, int, byte[]> pesHeader)
        {
            List<TransportPacket> packets = new List<TransportPacket>();
            if (tp.PCR_Flag)
            {
                // A packet without payload repeats the continuity counter of the one before.
                packets.Add(TransportPacket.CreatePcrTs(tp.PID, (short)((tp.ContinuityCounter + 15) & 0x0F), tp.PcrNoCorrection));
                tp = tp.Clone();
                tp.DeletePCRField();
            }
            PES pes = tp.Pes;
            byte[] a = tp.TsPacketArray;
            int count = TransportPacket.TSPacketLength - (pes == null ? 0 : pes.PayloadOffset);
            byte[] header = pes == null || (tp.AdaptationFieldControl & 2) == 0 ? null : pesHeader(pes, count);
            if (header != null && header[8] - 5 * (header[7] >> 7) - 5 * ((header[7] >> 6) & 1) <= 32)
            {
                byte[] b = new byte[TransportPacket.TSPacketLength];
                Array.Copy(a, b, 4);
                b[3] = (byte)((a[3] & 0xCF) | 0x10);
                header.CopyTo(b, 4);
                if (pes.PacketLength != 0)
                {
                    int length = pes.PacketLength + header.Length - (pes.PayloadOffset - tp.PayloadOffset);
                    b[8] = (byte)(length >> 8);
                    b[9] = (byte)length;
                }
                if (pes.DTS != null && header[7] >> 6 == 3)
                    SimpleMuxer.WriteTimestamp(b, 18, 1, pes.DTS.Ticks);
                Array.Copy(a, pes.PayloadOffset, b, TransportPacket.TSPacketLength - count, count);
                tp = new TransportPacket(b, null, null);
            }
            if ((tp.AdaptationFieldControl & 1) != 0 || packets.Count == 0)
                packets.Add(tp);
            return packets;
        }

        /// <summary>
        /// Creates the PES paket header video.
        /// </summary>
        /// <param name="streamId">The stream id.</param>
        /// <param name="payloadLen">The payload len.</param>
        /// <param name="ptsBit">The PTS bit.</param>
        /// <param name="dtsBit">The DTS bit.</param>
        /// <param name="pts1">The first PTS part.</param>
        /// <param name="pts2">The second PTS part.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static byte[] CreatePESPaketHeaderVideo(short streamId, int payloadLen, int ptsBit, int dtsBit, int pts1, int pts2)
        {
            // pts1 holds bits 32 to 30 of the 33-bit PTS, pts2 bits 29 to 0; the header with its
            // stuffing and the payloadLen bytes fill the 184 bytes of one packet.
            return SimpleMuxer.PesHeader(streamId, 0, ptsBit, dtsBit, ((long)pts1 << 30) | (uint)pts2, 175 - 5 * (ptsBit + dtsBit) - payloadLen);
        }
    }
}
