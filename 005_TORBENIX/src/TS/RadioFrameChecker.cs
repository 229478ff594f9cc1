/*
 * Frame checker for raw DVB radio audio, for which frames are not tracked. It implements
 * IFrameChecker: data goes in through the three CheckTransportPacket overloads, and Frame and
 * GetFrameCount report the results. Frame always returns FrameType.NoFrame.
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
            // Returns FrameType.NoFrame on every call, whatever data was checked.
            return FrameType.NoFrame;
        }

        /// <summary>
        /// brief Gets the frame count.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFrameCount()
        {
            // Returns 0 on every call, so a caller that divides by the count must allow for zero.
            return default(int);
        }

    #endregion

        /// <summary>
        /// A flag kept per instance between calls.
        /// </summary>
        bool m_simpleFrame;
    }
}
