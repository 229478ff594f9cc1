using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Support;
using System.Drawing;
namespace Core
{
    /// <summary>The selection of a disc menu element: white handles with a black edge.</summary>
    class DefaultAdorner : SelectionAdorner
    {

        public DefaultAdorner()
            : base()
        {
        }

        public DefaultAdorner(Element element)
            : base(element)
        {
        }

        internal override void DrawHandles(Graphics g)
        {
            foreach (ResizeHandle handle in Handles)
            {
                Rectangle r = handle.Bounds;
                g.FillRectangle(Brushes.White, r);
                g.DrawRectangle(Pens.Black, r.X, r.Y, r.Width - 1, r.Height - 1);
            }
        }

        /// <summary>The image in the element's bounds, with the handles over it.</summary>
        internal override void DrawWithImage(Graphics g, Image image)
        {
            g.DrawImage(image, Element.Bounds);
            DrawHandles(g);
        }
    }
}
