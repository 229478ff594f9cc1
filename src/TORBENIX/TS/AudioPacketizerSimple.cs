/*
 * Splits one transport packet of audio into a list of packets ready to send, using
 * RemoveAdaptionField. Both members are static, so no state is kept between calls.
 * CreatePesHeaderAudio is private and builds the PES header bytes for one audio payload from a
 * stream id, a payload length, PTS and DTS flags and two PTS parts.
 */
namespace TORBENIX.TS
{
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
    public class AudioPacketizerSimple
    {
        /// <summary>
        /// Teilt das Paket in passende Teile auf.
        /// </summary>
        /// <param name="tp">The tp.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TransportPacket> RemoveAdaptionField(TransportPacket tp)
        {
            // The PES header keeps its stream id and PTS; audio has no DTS.
            return VideoPacketizerSimple.RemoveAdaptionField(tp, (pes, count) => CreatePesHeaderAudio(pes.StreamId, count, pes.PTS == null ? 0 : 1, 0,
                (int)(pes.PTS?.Ticks >> 30 ?? 0), (int)(pes.PTS?.Ticks & 0x3FFFFFFF ?? 0)));
        }


        /// <summary>
        /// Creates the PES header audio.
        /// </summary>
        /// <param name="streamId">The stream id.</param>
        /// <param name="payloadLen">The payload len.</param>
        /// <param name="ptsBit">The PTS bit.</param>
        /// <param name="dtsBit">The DTS bit.</param>
        /// <param name="pts1">The first PTS part.</param>
        /// <param name="pts2">The second PTS part.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static byte[] CreatePesHeaderAudio(short streamId, int payloadLen, int ptsBit, int dtsBit, int pts1, int pts2)
        {
            // A PES PTS is 33 bits wide, more than an int holds, so it arrives split into pts1 (bits
            // 32 to 30) and pts2 (bits 29 to 0); with its stuffing the header and the payloadLen
            // bytes fill one packet.
            return SimpleMuxer.PesHeader(streamId, 0, ptsBit, dtsBit, ((long)pts1 << 30) | (uint)pts2, 175 - 5 * (ptsBit + dtsBit) - payloadLen);
        }
    }
}
