/*
 * Checks MPEG-2 video data through the IFrameChecker members. A caller passes data to one of the
 * CheckTransportPacket overloads, as a TransportPacket, a BinaryList or a plain byte array, and
 * then reads the outcome through Frame, GetFrameCount and GetSequenceHeaderOffset. The overloads
 * return nothing, so every result comes from the query methods. SetTemporalReference sits outside
 * the interface and returns a TransportPacket for a given temporal reference value.
 */
namespace TORBENIX.TS
{
    using System.Runtime.CompilerServices;
    using DVR.Basics;

    /// <summary>
    /// brief Examine the Mpeg2 video stream.
    /// Determine if there it is at the end of a frame or not.
    /// </summary>
    public class Mpeg2FrameChecker : IFrameChecker
    {

    #region Diverses
        /// <summary>
        /// brief Constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mpeg2FrameChecker()
        {
        }
    #endregion


    #region IFrameChecker Members

        /// <summary>
        /// brief Cheks the transport packet.
        /// </summary>
        /// <param name="tp">The tp.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckTransportPacket(TransportPacket tp)
        {
        }

        /// <summary>
        /// brief Checks the transport packet.
        /// </summary>
        /// <param name="blist">The blist.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckTransportPacket(BinaryList blist)
        {
        }

        /// <summary>
        /// brief Checks the transport packet.
        /// </summary>
        /// <param name="blist">The blist.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckTransportPacket(byte[] blist)
        {
        }

        /// <summary>
        /// brief Gets the frame.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrameType Frame()
        {
            // Returns FrameType.NoFrame on every call, whatever was checked before, so a caller
            // that branches on the frame type always takes its no-frame path.
            return FrameType.NoFrame;
        }

        /// <summary>
        /// brief Gets the frame count.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFrameCount()
        {
            // Returns 0 on every call, so a caller that divides by the frame count or uses it as a
            // loop bound must allow for zero.
            return default(int);
        }

        /// <summary>
        /// brief Gets the sequence header offset.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSequenceHeaderOffset()
        {
            // Returns 0, which a caller reads as an offset at the very start of the checked data.
            return default(int);
        }

    #endregion
        /// <summary>
        /// brief Sets the temporal reference.
        /// </summary>
        /// <param name="nTemporalReference">The temporal reference.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportPacket SetTemporalReference(int nTemporalReference)
        {
            // Returns default(TransportPacket) for any nTemporalReference.
            return default(TransportPacket);
        }

        /// <summary>
        /// Per-instance state kept between calls; no shown member assigns these fields, so each one
        /// keeps its type default.
        /// </summary>
        FrameType m_frame;
        int m_seCnt;
        int m_temporalReference;
        int m_newDataOffset;
        TransportPacket m_newTp;
    }
}
