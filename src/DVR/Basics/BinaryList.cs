/*
 * A growable byte buffer, such as a PES or an elementary stream assembled from transport packets.
 */
using System.Collections.Generic;

namespace DVR.Basics
{
    public class BinaryList : List<byte>
    {
        /// <summary>Appends count bytes of source from offset on.</summary>
        public void AddRange(byte[] source, int offset, int count)
        {
            for (int n = 0; n < count; n++)
                Add(source[offset + n]);
        }
    }
}
