/*
 * Appends time-stamped lines to a log file, by default the configured debug log. The shared lock
 * keeps concurrent writers here from interleaving.
 */
using System;
using System.IO;

namespace DVR.Classes
{
    /// <summary>The device product's debug log (Base.Config.DebugLog).</summary>
    public static class NamedLog
    {
        public enum DebugInfo
        {
            Support
        }

        private static readonly object _sync = new object();

        public static void WriteToDebugLog(string text)
        {
            Write(TORBENIX.Base.Config.DebugLog, text);
        }

        internal static void Write(string file, string text)
        {
            // The time is local, in sortable ISO form.
            lock (_sync)
                File.AppendAllText(file, DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
        }
    }
}
