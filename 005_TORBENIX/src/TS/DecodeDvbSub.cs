/*
 * Decodes DVB subtitles from transport packets. Packets arrive one by one through AddTP.
 * InitSegments and MakeSegments prepare and split the collected data into segments. Each segment
 * kind, whether page composition, region composition, CLUT definition or object data, has its own
 * Fetch method that takes an offset and a length for that segment.
 */
namespace TORBENIX.TS
{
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
        /// Adds the tp.
        /// </summary>
        /// <param name="tp">The tp.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTP(TransportPacket tp)
        {
        }

        /// <summary>
        /// Initializes the segments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitSegments()
        {
        }

        /// <summary>
        /// Makes the segments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MakeSegments()
        {
        }

        /// <summary>
        /// Fetches the page composition segment.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FetchPageCompositionSegment(int offset, int length)
        {
        }

        /// <summary>
        /// Fetches the region composition segment.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FetchRegionCompositionSegment(int offset, int length)
        {
        }

        /// <summary>
        /// Fetches the clut definition segment.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FetchClutDefinitionSegment(int offset, int length)
        {
        }

        /// <summary>
        /// Fetches the object data segment.
        /// </summary>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FetchObjectDataSegment(int offset, int length)
        {
        }

        /// <summary>
        /// Reads the page index.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        int ReadPageIndex()
        {
            // Returns 0 on every call.
            return default(int);
        }

        /// <summary>
        /// Buffer that collects the subtitle data taken from the packets passed to AddTP.
        /// </summary>
        BinaryList m_bitmapSource;
        TORBENIX.Basics.Timestamp m_pts;
        int m_offset;
    }
}
