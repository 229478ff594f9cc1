/*
 * Splits one transport packet of video into a list of packets ready to send, using
 * RemoveAdaptionField. Both members are static, so no state is kept between calls.
 * CreatePESPaketHeaderVideo is private and builds the PES header bytes for one video payload from
 * a stream id, a payload length, PTS and DTS flags and two PTS parts.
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
            // Returns default(List<TransportPacket>), which is null, so a caller that iterates the
            // result must check it first.
            return default(List<TransportPacket>);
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
            // Returns null; pts1 and pts2 hold the 33-bit PTS in two parts, which is more than one
            // int holds.
            return default(byte[]);
        }
    }
}
