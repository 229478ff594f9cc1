using System.Drawing;
using System.Windows.Forms;
using HS.Services;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>First page of the device wizard: what the wizard asks for and what it collects.</summary>
    public class SupportRequestStartPage : SupportRequestPage
    {
        public SupportRequestStartPage()
        {
            PageTitle = "SupportRequestStartPage.Title";
            PageDescription = "SupportRequestStartPage.Info";
            Controls.Add(new Label { Text = Language.GetString("SupportRequestStartPage.Text"), Location = new Point(16, 16), Size = new Size(420, 120) });
        }
    }
}
