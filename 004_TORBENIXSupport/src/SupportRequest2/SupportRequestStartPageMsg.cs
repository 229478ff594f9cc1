namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>The page of the message wizard (SupportFormMsg) (the page itself is P09's to write).</summary>
    public class SupportRequestStartPageMsg : SupportRequestPage
    {
        public SupportRequestStartPageMsg()
        {
            PageTitle = "SupportRequestStartPageMsg.Title";
            PageDescription = "SupportRequestStartPageMsg.Info";
        }
    }
}
