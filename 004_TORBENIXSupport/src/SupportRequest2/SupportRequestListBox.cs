using HS.Gui;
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
        }
        #endregion
    }
}
