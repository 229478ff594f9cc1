using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORBENIX.Services.SupportV04;
using TORBENIX.Support.SupportRequest;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>
    /// The request's text files, its transfer (a report to the support service, the package to its FTP
    /// server) and the saved requests: a collected package not sent yet, with its SupportRequest XML beside it.
    /// </summary>
    public partial class SupportHelper
    {
        /// <summary>The last error of the transfer.</summary>
        internal string LastError { get; private set; }

        internal string LogTextFile => Base.Config.Temp + "SupportLog.txt";

        internal string InfoTextFile => Base.Config.Temp + "SupportInfo.txt";

        /// <summary>Where the log and info text files of the new request went.</summary>
        internal string NewRequestPath { get; set; }

        internal string NewReqInfoPath { get; set; }

        /// <summary>Writes the request's data, one "name: value" line each, into the file.</summary>
        internal void CreateInfoTextFile(SupportInfo info, string path)
        {
            File.WriteAllText(path, InfoText(info));
        }

        /// <summary>One "name: value" line for each property of the object; none for a property holding an object (the device's fields follow in lines of their own).</summary>
        private static string InfoText(object info)
        {
            return string.Concat(info.GetType().GetProperties().Select(p => new { p.Name, Text = Text(p.GetValue(info, null)) }).Where(p => p.Text != null).Select(p => p.Name + ": " + p.Text + Environment.NewLine));
        }

        /// <summary>The value as text: a list's or dictionary's items; null for an object, whose text is only its type's name.</summary>
        private static string Text(object value)
        {
            if (value == null || value is string)
                return (string)value ?? "";
            if (value is System.Collections.IEnumerable list)
            {
                List<string> items = list.Cast<object>().Select(Text).ToList();
                return items.Contains(null) ? null : string.Join(", ", items);
            }
            string text = value.ToString();
            return text == value.GetType().ToString() ? null : text;
        }

        /// <summary>Copies size bytes from the offset of the stream into the destination file.</summary>
        internal void BinaryFileSplit(FileStream stream, FileInfo file, long offset, int size, string destination)
        {
            byte[] buffer = new byte[Math.Min(size, Math.Max(0, file.Length - offset))];
            stream.Seek(offset, SeekOrigin.Begin);
            int read = stream.Read(buffer, 0, buffer.Length);
            using (FileStream output = new FileStream(destination, FileMode.Create, FileAccess.Write))
                output.Write(buffer, 0, read);
        }

        /// <summary>Copies the file to the path below TemporaryFolder; false when it cannot be copied.</summary>
        internal bool SaveProjectFile(string source, string relativeDestination)
        {
            try
            {
                string destination = Path.Combine(TemporaryFolder, relativeDestination.Replace('\\', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                File.Copy(source, destination, true);
                return true;
            }
            catch (Exception e)
            {
                LastError = e.Message;
                return false;
            }
        }

        /// <summary>Reports the new request to the support service; the request (and with it the user) is then known there.</summary>
        internal bool AddRequestFromInfo(SupportInfo info)
        {
            if (!Report(info, "Support request " + info.TimeStamp))
                return false;
            info.IsUserAdded = true;
            return true;
        }

        internal bool UpdateRequestFromInfo(SupportInfo info)
        {
            return Report(info, "Support request " + RequestId + " updated");
        }

        /// <summary>Uploads the request's package; once it is there the request is no longer pending.</summary>
        internal bool UpdateFilesFromInfo(SupportInfo info)
        {
            if (!UploadSupportRequest())
                return false;
            RemovePendingRequest();
            return true;
        }

        /// <summary>Sends the request's data as a report (SendReport); its number becomes RequestId. False with LastError when it failed.</summary>
        private bool Report(SupportInfo info, string subject)
        {
            try
            {
                StringResponse answer = new SupportV05Service().SendReport(TORBENIX.Services.Properties.Settings.Default.Guid, subject, InfoText(info) + InfoText(info.InfoDevice),
                    ReportFormat.Text, ReportTo.ProductSupport, 1, info.CustomerEmail, ReportType.SupportRequest, Path.GetFileName(SupportFilePath));
                LastError = answer.Response.Text;
                RequestId = long.Parse("0" + new string(answer.Value.Where(char.IsDigit).ToArray()));
                return answer.Response.Code == 0;
            }
            catch (Exception e)
            {
                LastError = HS.Services.Language.GetString("V.Support.Request.Transfer.Error.NotSent") + "\n\n" + e.Message;
                return false;
            }
        }

        /// <summary>Keeps the collected request beside its package, to be listed and sent later.</summary>
        internal void SaveRequest()
        {
            string version = typeof(SupportHelper).Assembly.GetName().Version.ToString();
            string title = (Info.InfoDevice.Manufacturer + " " + Info.InfoDevice.Model).Trim() + ": " + (Info.ErrorCause ?? "").Trim(',');
            title = title.TrimEnd(':', ' ');
            new SupportRequest(DateTime.Now, version, version, title, Info.InfoDevice.AdditionalDeviceInfo, SupportFilePath, Info.CustomerEmail).Save(Path.ChangeExtension(SupportFilePath, ".xml"));
        }

        /// <summary>The requests collected and not sent yet.</summary>
        internal static IEnumerable<SupportRequest> SavedRequests => Directory.GetFiles(Base.Config.Local, Path.ChangeExtension(string.Format(SupportFilePattern, "*"), ".xml")).Select(SupportRequest.Load);

        /// <summary>Makes the saved request the support wizard's request (its data read from its package).</summary>
        internal static void Resume(SupportRequest request)
        {
            string file = Path.GetTempFileName();
            ZipStorer zip = ZipStorer.Open(request.SampleFilename, FileAccess.Read);
            zip.ExtractFile("supportRequest.sui", file);
            zip.Close();
            SupportForm.SupportInfo = (SupportInfo)DVR.Classes.LocalXmlSerializer.Load(typeof(SupportInfo), file, "\r\r");
        }
    }
}
