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

            public ResizeHandle(HandlePosition position, Rectangle bounds)
            {
            }

            public ResizeHandle(HandlePosition position, Point location)
            {
            }
        }
        abstract internal void DrawHandles(Graphics g);
        protected SelectionAdorner()
        {

        }

        abstract internal void DrawWithImage(Graphics g, Image image);
    }
}
