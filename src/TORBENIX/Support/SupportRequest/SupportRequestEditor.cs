using HS.Services;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>
    /// The support editor's request wizard: collect the information, the contact data and what to
    /// attach, confirm the upload, transfer. A request collected and not sent yet is offered first
    /// (ready page: Yes goes to the confirmation, No drops it).
    /// </summary>
    public class SupportRequestEditor : TORBENIX.GuiTools.BasicPage
    {
        public SupportRequestEditor()
        {
            Text = Language.GetString("SupportRequest");
            SupportForm.SupportInfo = SupportForm.SupportInfo ?? new SupportInfo();
            SupportForm.SupportHelper = SupportForm.SupportHelper ?? new SupportHelper();
        }

        public override void SetupPages()
        {
            if (SupportHelper.HasPendingRequest)
                AddPage(new SupportRequestReadyPage());
            ConfirmPage = typeof(SupportRequestConfirmUploadPage);
            ErrorPageSupportHuman = typeof(SupportRequest2.SupportRequestContactPage);
            AddPage(new SupportRequestCollectPage());
            AddPage(new SupportRequest2.SupportRequestContactPage());
            AddPage(new SupportRequestConfirmUploadPage());
            AddPage(new SupportRequestTransferPage());
        }
    }
}
