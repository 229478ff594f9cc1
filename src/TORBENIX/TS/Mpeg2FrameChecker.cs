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
            Check(tp.TsPacketArray, tp.HasPES ? tp.Pes.PayloadOffset : tp.PayloadOffset);
            m_lastTp = tp;
        }

        /// <summary>
        /// brief Checks the transport packet.
        /// </summary>
        /// <param name="blist">The blist.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckTransportPacket(BinaryList blist)
        {
            CheckTransportPacket(blist.ToArray());
        }

        /// <summary>
        /// brief Checks the transport packet.
        /// </summary>
        /// <param name="array">The array.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckTransportPacket(byte[] array)
        {
            Check(array, 0);
        }

        /// <summary>
        /// Looks through the data from start for picture headers (ISO/IEC 13818-2 6.2.3: 10 bits
        /// temporal_reference, 3 bits picture_coding_type) and sequence headers.
        /// </summary>
        void Check(byte[] data, int start)
        {
            m_frame = FrameType.NoFrame;
            m_lastTp = null;
            m_pictureHeaderOffset = m_sequenceHeaderOffset = -1;
            for (int i = start; i + 3 < data.Length; i++)
            {
                if (data[i] != 0 || data[i + 1] != 0 || data[i + 2] != 1)
                    continue;
                if (data[i + 3] == 0xB3 && m_sequenceHeaderOffset < 0)
                    m_sequenceHeaderOffset = i;
                if (data[i + 3] != 0 || i + 5 >= data.Length)
                    continue;
                int codingType = (data[i + 5] >> 3) & 7;
                if (codingType < 1 || codingType > 3)
                    continue;
                m_frame = codingType == 1 ? FrameType.I_Frame : codingType == 2 ? FrameType.P_Frame : FrameType.B_Frame;
                m_temporalReference = (data[i + 4] << 2) | (data[i + 5] >> 6);
                m_pictureHeaderOffset = i;
                m_frameCount++;
            }
        }

        /// <summary>
        /// brief Gets the frame.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrameType Frame()
        {
            // The picture that starts in the data checked last; FrameType.NoFrame when none does.
            return m_frame;
        }

        /// <summary>
        /// brief Gets the frame count.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFrameCount()
        {
            // The pictures of all data checked.
            return m_frameCount;
        }

        /// <summary>
        /// brief Gets the sequence header offset.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetSequenceHeaderOffset()
        {
            // The index of the sequence header's start code in the data checked last; -1 without one.
            return m_sequenceHeaderOffset;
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
            // A copy of the packet checked last with its picture's temporal_reference replaced;
            // null when no picture header lies whole in it.
            if (m_lastTp == null || m_pictureHeaderOffset < 0)
                return default(TransportPacket);
            TransportPacket tp = m_lastTp.Clone();
            byte[] a = tp.TsPacketArray;
            a[m_pictureHeaderOffset + 4] = (byte)(nTemporalReference >> 2);
            a[m_pictureHeaderOffset + 5] = (byte)((a[m_pictureHeaderOffset + 5] & 0x3F) | ((nTemporalReference & 3) << 6));
            return tp;
        }

        /// <summary>
        /// Per-instance state kept between calls: m_frameCount counts the pictures.
        /// </summary>
        FrameType m_frame;
        int m_frameCount;
        int m_temporalReference;
        int m_pictureHeaderOffset;
        TransportPacket m_lastTp;
        int m_sequenceHeaderOffset;
    }
}
