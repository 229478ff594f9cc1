/*
 * Builds transport packets from a payload. SetDataPayload takes the payload bytes into the
 * instance field. CreateTransportPackets then takes the PID, the starting continuity counter, an
 * optional adaptation field with PCR and an optional PES header with stream id, PTS and DTS. The
 * private static CreatePESPaketHeader builds the video PES header bytes.
 */
namespace TORBENIX.TS
{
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
        /// <param name="calcPesLenght">if set to <c>true</c> [calc PES lenght].</param>
        /// <param name="pts">The PTS.</param>
        /// <param name="dts">The DTS.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<TransportPacket> CreateTransportPackets(long pid, short startCC, bool hasAdaptField, Timestamp pcr, bool hasPes, int streamId, bool calcPesLenght, Timestamp pts, Timestamp dts)
        {
            // A transport continuity counter is 4 bits, so startCC only makes sense from 0 to 15
            // and wraps from 15 back to 0; returns null here.
            return default(List<TransportPacket>);
        }

        /// <summary>
        /// Createss the PES paket header.
        /// Nur für Video
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static byte[] CreatePESPaketHeader(short streamId, int payloadLen, int pesLen, int ptsBit, int dtsBit, int pts1, int pts2)
        {
            // Returns null; pts1 and pts2 hold the 33-bit PTS in two parts, which is more than one
            // int holds.
            return default(byte[]);
        }

        /// <summary>
        /// Payload bytes kept by this instance, so calls on one instance share them.
        /// </summary>
        byte[] payload;
    }
}
