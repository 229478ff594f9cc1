/*
 * File system helpers.
 */
using System.IO;

namespace DVR.Basics
{
    public static class DiskManager
    {
        /// <summary>Creates the directory and its parents; an existing one is left as it is.</summary>
        public static void CreateDirectory(string path) => Directory.CreateDirectory(path);
    }
}
