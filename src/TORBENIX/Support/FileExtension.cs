using System.IO;

namespace TORBENIX.Support
{
    public static class FileExtension
    {
        /// <summary>Makes the path ready for a new file (its folder exists); false when it cannot be.</summary>
        public static bool FileRename(string path)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
