namespace TORBENIX.Core.Support
{
    /// <summary>The support mail as selected for sending: its text and attachments.</summary>
    public class MailData
    {
        public string Text { get; set; } = "";

        public int Length => Text.Length;

        public AttachmentCollection Attachments { get; } = new AttachmentCollection();
    }
}
