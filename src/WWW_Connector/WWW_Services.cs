using System;
using System.IO;
using TORBENIX.Services.SupportV04;
using TORBENIX.Support.SupportRequest2;

namespace WWW_Connector
{
    /// <summary>Sends a support message to the vendor's web report service.</summary>
    public class WWW_Services
    {
        /// <summary>
        /// Sends the message with the contact data (and the request's log and info text files when they
        /// were added) as a report (SendReport); true once the service has it. The service's address is
        /// the program's setting, whatever port is given.
        /// </summary>
        public bool RequestWithAnswer(SupportInfo info, string message, string subject, int port, bool withLog, bool withInfo)
        {
            string files = info.SupportDirectory + info.SupportFile;
            string text = message + "\n\n" + info.CustomerName + "\n" + info.CustomerAddress + "\n" + info.CustomerCity + "\n" + info.CustomerEmail;
            if (withLog)
                text += "\n\n" + File.ReadAllText(files.Replace(".sup", ".txt"));
            if (withInfo)
                text += "\n\n" + File.ReadAllText(files.Replace(".sup", ".info"));
            try
            {
                StringResponse answer = new SupportV05Service().SendReport(TORBENIX.Services.Properties.Settings.Default.Guid, subject, text,
                    ReportFormat.Text, ReportTo.ProductSupport, 1, info.CustomerEmail, ReportType.Message, Path.GetFileName(files));
                return answer.Response.Code == 0;
            }
            catch (Exception e)
            {
                DVR.Basics.Log.Write(e);
                return false;
            }
        }
    }
}
