using System;
using System.IO;
using System.Net;
using TORBENIX.Core;
using TORBENIX.Support.SupportRequest;

namespace TORBENIX.Support.Request
{
    /// <summary>Uploads a support archive to the support's FTP server (setting Support_FtpURL).</summary>
    internal static class SupportUploader
    {
        /// <summary>
        /// Uploads the archive under its name, reporting the percent sent; true once the server has it.
        /// Throws when the server cannot be reached or refuses it.
        /// </summary>
        internal static bool UploadSupportInfo(string archive, SupportHelper.ProgressHandler progress, bool binary, bool passive)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(new Uri(Setting.GetValue("Support_FtpURL", "")), Path.GetFileName(archive)));
            request.Method = WebRequestMethods.Ftp.UploadFile;
            request.UseBinary = binary;
            request.UsePassive = passive;
            request.Credentials = new NetworkCredential("anonymous", "support@");
            using (FileStream file = File.OpenRead(archive))
            using (Stream upload = request.GetRequestStream())
            {
                byte[] buffer = new byte[64 * 1024];
                int read;
                while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
                {
                    upload.Write(buffer, 0, read);
                    progress?.Invoke(null, (int)(file.Position * 100 / file.Length));
                }
            }
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                return response.StatusCode == FtpStatusCode.ClosingData;
        }
    }
}
