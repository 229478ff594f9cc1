using System.Net.Mail;
using TORBENIX.Core;

namespace HS.Communication
{
    /// <summary>An HTML mail sent through the SMTP server of the settings (Support_Host, Support_Port).</summary>
    public class EMail
    {
        public string From { get; set; }
        public string To { get; set; }
        public string Customer { get; set; }
        public string Subject { get; set; }
        public string Mail { get; set; } = "";

        /// <summary>Sends the mail (From may list several addresses: the first sends, the others get replies).</summary>
        public void Send()
        {
            MailAddressCollection from = new MailAddressCollection { From };
            using (MailMessage message = new MailMessage { From = from[0], Subject = Subject, Body = Mail, IsBodyHtml = true })
            using (SmtpClient client = new SmtpClient(Setting.GetValue(Setting.Support_Host_PropertyName, "localhost"), Setting.GetIntValue(Setting.Support_Port_PropertyName, 25)))
            {
                message.To.Add(To);
                foreach (MailAddress reply in from)
                    message.ReplyToList.Add(reply);
                message.Headers.Add("X-Customer", Customer ?? "");
                client.Send(message);
            }
        }
    }
}
