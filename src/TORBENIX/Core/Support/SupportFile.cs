using System.Collections.Generic;
using System.IO;

namespace TORBENIX.Core.Support
{
    /// <summary>A file of the support data (system information, screenshot) and what was added to it.</summary>
    public class SupportFile
    {
        public string Path { get; set; }

        /// <summary>While true, Add adds nothing.</summary>
        public bool ReadOnly { get; set; }

        public List<object> Items { get; } = new List<object>();

        public long FileSize => Path != null && File.Exists(Path) ? new FileInfo(Path).Length : 0;

        public void Add(object item)
        {
            if (!ReadOnly)
                Items.Add(item);
        }
    }
}
