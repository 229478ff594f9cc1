namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>First page of the device wizard (the page itself is P09's to write).</summary>
    public class SupportRequestStartPage : SupportRequestPage
    {
        public SupportRequestStartPage()
        {
            PageTitle = "SupportRequestStartPage.Title";
            PageDescription = "SupportRequestStartPage.Info";
        }
    }
}
