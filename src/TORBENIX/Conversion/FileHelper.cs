using System.IO;
using System.Text.RegularExpressions;

namespace TORBENIX.Conversion
{
    public static class FileHelper
    {
        public static long GetFileSize(string path)
        {
            return path != null && File.Exists(path) ? new FileInfo(path).Length : 0;
        }

        private static readonly Regex _link = new Regex(@"(\w+):(\S+)");

        /// <summary>
        /// Finds the next "kind:target" link in the text from pos on; returns its kind (e.g. "file",
        /// "files", "https") with its target and moves pos behind it, or null (pos at the end) when
        /// there is none.
        /// </summary>
        public static string FindLink(string text, ref int pos, out string target)
        {
            Match match = _link.Match(text, pos);
            if (!match.Success)
            {
                pos = text.Length;
                target = null;
                return null;
            }
            pos = match.Index + match.Length;
            target = match.Groups[2].Value;
            return match.Groups[1].Value;
        }
    }
}
