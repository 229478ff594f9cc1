/*
 * One region of a DVB subtitle page as DecodeDvbSub decoded it (ETSI EN 300 743): its place on the
 * page, its size, its pixels as CLUT entries and the colours of its CLUT.
 */
namespace TORBENIX.TS
{
    using System.Collections.Generic;
    using System.Drawing;

    public class DvbSubRegion
    {
        /// <summary>Position on the page (from the page composition).</summary>
        public int X { get; internal set; }

        public int Y { get; internal set; }

        public int Width { get; internal set; }

        public int Height { get; internal set; }

        /// <summary>Width × Height CLUT entries, row by row.</summary>
        public byte[] Pixels { get; internal set; }

        /// <summary>The colours of the region's CLUT at its depth: 4, 16 or 256 entries; transparent where none was defined.</summary>
        public Color[] Clut { get; internal set; }

        /// <summary>region_depth: 1 = 2 bits, 2 = 4 bits, 3 = 8 bits per pixel.</summary>
        internal int Depth;

        internal int ClutId;

        /// <summary>The objects shown in the region: object_id, x and y in the region.</summary>
        internal List<int[]> Objects = new List<int[]>();
    }
}
