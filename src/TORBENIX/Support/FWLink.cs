using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace TORBENIX.Support
{
    /// <summary>Links of help texts to files of the program ("file:" and "files:" links).</summary>
    public static class FWLink
    {
        /// <summary>
        /// Adds to paths the files the link target names below the start path (the file itself, or the
        /// files of a folder or of a name pattern); true when there is one.
        /// </summary>
        public static bool GetFilePath(string text, string target, string startPath, ref List<string> paths)
        {
            string path = Path.Combine(startPath, target.Replace('\\', '/'));
            if (File.Exists(path))
                paths.Add(path);
            else if (Directory.Exists(path))
                paths.AddRange(Directory.GetFiles(path));
            else if (Directory.Exists(Path.GetDirectoryName(path)))
                paths.AddRange(Directory.GetFiles(Path.GetDirectoryName(path), Path.GetFileName(path) + "*"));
            return paths.Count > 0;
        }

        /// <summary>Shows the files' folder; false when a file is missing.</summary>
        public static bool WriteHelpEntry(List<string> paths)
        {
            if (paths.Count == 0 || !paths.TrueForAll(File.Exists))
                return false;
            Process.Start(Path.GetDirectoryName(paths[0]));
            return true;
        }
    }
}
