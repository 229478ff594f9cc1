using TORBENIX.Support.SupportRequest;

namespace TORBENIX.Support.Request
{
    /// <summary>Uploads a support archive (FTP).</summary>
    internal static class SupportUploader
    {
        /// <summary>The upload is P10's: until then nothing is uploaded and false is returned.</summary>
        internal static bool UploadSupportInfo(string archive, SupportHelper.ProgressHandler progress, bool binary, bool passive)
        {
            return false;
        }
    }
}
