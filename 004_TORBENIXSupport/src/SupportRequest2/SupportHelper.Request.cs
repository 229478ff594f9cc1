using System;
using System.IO;
using TORBENIX.Support.SupportRequest;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>The request's text files and its transfer to the support service.</summary>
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
            using (StreamWriter writer = new StreamWriter(path))
                foreach (System.Reflection.PropertyInfo property in typeof(SupportInfo).GetProperties())
                    writer.WriteLine(property.Name + ": " + property.GetValue(info, null));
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

        // Sending the request to the support service is P10's; until then nothing is sent.
        internal bool AddRequestFromInfo(SupportInfo info)
        {
            LastError = HS.Services.Language.GetString("V.Support.Request.Transfer.Error.NotSent");
            return false;
        }

        internal bool UpdateRequestFromInfo(SupportInfo info)
        {
            return AddRequestFromInfo(info);
        }

        internal bool UpdateFilesFromInfo(SupportInfo info)
        {
            return AddRequestFromInfo(info);
        }
    }
}
