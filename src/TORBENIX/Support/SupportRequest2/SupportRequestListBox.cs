using HS.Gui;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using HS.Gui.Helper;
using DVR.Properties;
using HS.Gui.Components;
using HS.Helper;
using DVR.Gui;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>
    /// MultilistboxItem for MultiListbox2 for SupportRequest
    /// </summary>
    public class SupportRequestListBox : DvrListBoxBase<SupportRequest>
    {

        public SupportRequestListBox()
            : base(ScaledImageProfile.SupportRequestIconSize)
        {
            // Icon, title and a line of time and versions.
            ItemHeight = base.ItemHeight = System.Math.Max(IconSize.Height, 2 * Font.Height) + 6;
        }

        #region overrides

        public override int ItemHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Handler for ListBox.OnDrawItem event. 
        /// </summary>
        public override void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            SupportRequest request = (SupportRequest)Items[e.Index];
            e.Graphics.DrawImage(global::TORBENIX.Support.Properties.Resources.SupportRequest, e.Bounds.X + 3, e.Bounds.Y + 3, IconSize.Width, IconSize.Height);
            using (Brush brush = new SolidBrush(e.ForeColor))
            using (Font bold = new Font(e.Font, FontStyle.Bold))
            {
                e.Graphics.DrawString(request.Title, bold, brush, e.Bounds.X + IconSize.Width + 8, e.Bounds.Y + 3);
                e.Graphics.DrawString(request.CreationTime + "   " + request.CreationVersion + " / " + request.LastTestedVersion, e.Font, brush, e.Bounds.X + IconSize.Width + 8, e.Bounds.Y + 3 + e.Font.Height);
            }
            e.DrawFocusRectangle();
        }
        #endregion
    }
}
