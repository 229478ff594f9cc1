using System.Collections.Generic;
using System.IO;
using System.Linq;
using DVR.Basics;

namespace TORBENIX.Core
{
    /// <summary>The project files used last, newest first.</summary>
    public class FileHistory
    {
        private readonly List<string> _files;

        public FileHistory()
        {
            _files = Directory.Exists(Paths.ProjectRoot)
                ? Directory.GetFiles(Paths.ProjectRoot, "*.prj", SearchOption.AllDirectories).OrderByDescending(File.GetLastWriteTime).ToList()
                : new List<string>();
        }

        public int Length => _files.Count;

        public string GetFile(int index)
        {
            return _files[index];
        }
    }
}
