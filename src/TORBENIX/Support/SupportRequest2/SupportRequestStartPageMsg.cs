/*
 * Opening page of the message-only wizard: shows a localized text and, on Next, lets the wizard
 * take a SupportRequestMsgOnly page.
 */
using System.Drawing;
using System.Windows.Forms;
using HS.Services;
using OBTARIX.Gui.Wizzard;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>The page of the message wizard (SupportFormMsg): on Next the message page follows it.</summary>
    public class SupportRequestStartPageMsg : SupportRequestPage
    {
        public SupportRequestStartPageMsg()
        {
            PageTitle = "SupportRequestStartPageMsg.Title";
            PageDescription = "SupportRequestStartPageMsg.Info";
            Controls.Add(new Label { Text = Language.GetString("SupportRequestStartPageMsg.Text"), Location = new Point(16, 16), Size = new Size(420, 80) });
        }

        public override bool OnNextPage()
        {
            WizzardBaseForm2 wizard = (WizzardBaseForm2)ParentForm;
            // Handler gets a new page only when this page is the wizard's LastPage; Next is
            // allowed in either case.
            if (wizard.LastPage == this)
                wizard.Handler(new SupportRequestMsgOnly());
            return true;
        }
    }
}
