using TORBENIX.Support.SupportRequest2;

namespace WWW_Connector
{
    /// <summary>Sends a support message to the vendor's web report service.</summary>
    public class WWW_Services
    {
        /// <summary>The web report is P10's: until then nothing is sent and false is returned.</summary>
        public bool RequestWithAnswer(SupportInfo info, string message, string subject, int port, bool withLog, bool withInfo)
        {
            return false;
        }
    }
}
