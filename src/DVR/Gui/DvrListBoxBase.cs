using System.Drawing;
using System.Windows.Forms;

namespace DVR.Gui
{
    /// <summary>A list box of T items that the derived class draws (OnDrawItem) with icons of the given size.</summary>
    public class DvrListBoxBase<T> : ListBox
    {
        public DvrListBoxBase(Size iconSize)
        {
            IconSize = iconSize;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public Size IconSize { get; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            OnDrawItem(this, e);
        }

        public virtual void OnDrawItem(object sender, DrawItemEventArgs e)
        {
        }
    }
}
