namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>Page of the device wizard: the user's data (the page itself is P09's to write).</summary>
    public class SupportRequestUserInfoPage : SupportRequestPage
    {
        public SupportRequestUserInfoPage()
        {
            PageTitle = "SupportRequestUserInfoPage.Title";
            PageDescription = "SupportRequestUserInfoPage.Info";
        }
    }
}
