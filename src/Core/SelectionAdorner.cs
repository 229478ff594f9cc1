/*
 * Builds the eight resize handles drawn around a selected menu element. At construction, each
 * handle is centred on a corner or an edge midpoint of the element's bounds and stored by its
 * position. Derived classes draw the handles and the element's picture through the abstract
 * methods, reading Handles and Element. The handles are not recomputed when the element's bounds
 * change later.
 */
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using System.Collections.Generic;
using TORBENIX.Support;
using System.Drawing;

namespace Core
{
    // base class for diskmenu element in the timeline rendering
    abstract class SelectionAdorner
    {
        private Dictionary<HandlePosition, ResizeHandle> mImagePositionTable;
        private Element mElement;
        private string mElementName;

        /// <summary>
        /// Declaration order matters: the constructor casts each index of its points array to this
        /// enum, so reordering members pairs handles with the wrong points.
        /// </summary>
        internal enum HandlePosition
        {
            TopLeft,
            Top,
            TopRight,
            Right,
            BottomRight,
            Bottom,
            BottomLeft,
            Left
        };

        // Image placement information for the selection image. 
        internal class ResizeHandle
        {
            private Rectangle mSelectImageBounds;

            private HandlePosition mPosition;

            /// <summary>The side of a handle in pixels.</summary>
            internal const int Size = 7;

            public ResizeHandle(HandlePosition position, Rectangle bounds)
            {
                mPosition = position;
                mSelectImageBounds = bounds;
            }

            // A handle centred on the location.
            public ResizeHandle(HandlePosition position, Point location)
                : this(position, new Rectangle(location.X - Size / 2, location.Y - Size / 2, Size, Size))
            {
            }

            internal HandlePosition Position => mPosition;

            internal Rectangle Bounds => mSelectImageBounds;
        }
        abstract internal void DrawHandles(Graphics g);
        /// <summary>
        /// Builds no handle table and sets no element; only the constructor taking an element fills
        /// them.
        /// </summary>
        protected SelectionAdorner()
        {

        }

        /// <summary>The adorner of the element: a handle at each corner and in the middle of each edge of its bounds.</summary>
        protected SelectionAdorner(Element element)
            : this()
        {
            mElement = element;
            mElementName = element.GetType().Name;
            Rectangle r = element.Bounds;
            // For bounds (10, 20, 100, 50), midX is 60 and midY is 45. The Top handle's point is
            // then (60, 20), and its 7-pixel box starts at (57, 17), since Size / 2 is 3.
            int midX = r.Left + r.Width / 2, midY = r.Top + r.Height / 2;
            Point[] points = { r.Location, new Point(midX, r.Top), new Point(r.Right, r.Top), new Point(r.Right, midY),
                new Point(r.Right, r.Bottom), new Point(midX, r.Bottom), new Point(r.Left, r.Bottom), new Point(r.Left, midY) };
            mImagePositionTable = new Dictionary<HandlePosition, ResizeHandle>();
            for (int i = 0; i < points.Length; i++)
                mImagePositionTable[(HandlePosition)i] = new ResizeHandle((HandlePosition)i, points[i]);
        }

        internal Element Element => mElement;

        internal IEnumerable<ResizeHandle> Handles => mImagePositionTable.Values;

        abstract internal void DrawWithImage(Graphics g, Image image);
    }
}
