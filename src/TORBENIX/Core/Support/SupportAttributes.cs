using System;
using System.Collections.Generic;
using System.IO;

namespace TORBENIX.Core.Support
{
    /// <summary>Values the support keeps between sessions, one "name=value" line each, in a file.</summary>
    public class SupportAttributes : IDisposable
    {
        private readonly string _path;
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public SupportAttributes(string path)
        {
            _path = path;
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                        _values[line.Substring(0, eq)] = Uri.UnescapeDataString(line.Substring(eq + 1));
                }
        }

        /// <summary>The value of the name, or null.</summary>
        public string this[string name]
        {
            get { string value; return _values.TryGetValue(name, out value) ? value : null; }
            set { _values[name] = value; }
        }

        /// <summary>Sets a value common to the support of every client (stored as "#Support-" + name).</summary>
        public void SaveCommonProperty(string name, string value)
        {
            this["#Support-" + name] = value;
        }

        public void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> value in _values)
                lines.Add(value.Key + "=" + Uri.EscapeDataString(value.Value ?? ""));
            File.WriteAllLines(_path, lines);
        }

        public void Dispose()
        {
        }
    }
}
