namespace TORBENIX.Core.Support
{
    /// <summary>How support mails are sent.</summary>
    public class SmtpConfig
    {
        public enum OperationModeType
        {
            /// <summary>Mailed to the support address directly.</summary>
            Direct,
            /// <summary>Mailed from the sender with a copy to the support address.</summary>
            SenderCC
        }

        public OperationModeType OperationMode { get; set; }

        public int Port { get; set; } = 25;
    }
}
