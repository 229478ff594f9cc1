/*
 * Frame checker for raw DVB radio audio, for which frames are not tracked. It implements
 * IFrameChecker: data goes in through the three CheckTransportPacket overloads, and Frame and
 * GetFrameCount report the results. Every checked packet with data counts as a frame.
 */
namespace TORBENIX.TS
{
    using System.Runtime.CompilerServices;
    using DVR.Basics;

    /// <summary>
    /// brief Examine the RAW DVB-Audio stream.
    /// There is no frame support in this file.
    /// So every bytes are in a frame.
    /// </summary>
    public class RadioFrameChecker : IFrameChecker
    {
    #region IFrameChecker Members

        /// <summary>
        /// brief Cheks the transport packet.
        /// </summary>
        /// <param name="tp">The tp.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckTransportPacket(TransportPacket tp)
        {
            Count(tp.PayloadOffset < TransportPacket.TSPacketLength);
        }

        /// <summary>
        /// brief Checks the transport packet.
        /// </summary>
        /// <param name="blist">The blist.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckTransportPacket(BinaryList blist)
        {
            Count(blist.Count > 0);
        }

        /// <summary>
        /// brief Checks the transport packet.
        /// </summary>
        /// <param name="array">The array.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckTransportPacket(byte[] array)
        {
            Count(array.Length > 0);
        }

        void Count(bool data)
        {
            m_simpleFrame = data;
            if (data)
                m_frameCount++;
        }

        /// <summary>
        /// brief Gets the frame.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrameType Frame()
        {
            // Any byte may start a cut, so data is a whole frame.
            if (m_simpleFrame)
                return FrameType.I_Frame;
            return FrameType.NoFrame;
        }

        /// <summary>
        /// brief Gets the frame count.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFrameCount()
        {
            return m_frameCount;
        }

    #endregion

        /// <summary>
        /// A flag kept per instance between calls.
        /// </summary>
        bool m_simpleFrame;
        int m_frameCount;
    }
}
