using System.IO;

namespace TORBENIX.Conversion
{
    public static class FileSupport
    {
        /// <summary>Bytes the file takes in the support archive (its size; 0 when it is missing).</summary>
        public static long GetArchiveEntrySize(string path)
        {
            return File.Exists(path) ? new FileInfo(path).Length : 0;
        }
    }
}
