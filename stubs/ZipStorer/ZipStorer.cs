/*
 * Stand-in for the ZipStorer library (no registry serves it): the members the support part calls,
 * over System.IO.Compression. Entry names use '/' whatever separator the caller passes.
 */
using System.IO.Compression;

namespace System.IO
{
    public class ZipStorer : IDisposable
    {
        public enum Compression { Store, Deflate }

        private readonly ZipArchive _archive;

        private ZipStorer(Stream stream, ZipArchiveMode mode)
        {
            _archive = new ZipArchive(stream, mode);
        }

        /// <summary>Creates a new archive at the path, replacing any file there.</summary>
        public static ZipStorer Create(string path, string comment)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            return new ZipStorer(new FileStream(path, FileMode.Create, FileAccess.ReadWrite), ZipArchiveMode.Create);
        }

        /// <summary>Opens an existing archive for reading (FileAccess.Read) or for adding entries.</summary>
        public static ZipStorer Open(string path, FileAccess access)
        {
            return access == FileAccess.Read
                ? new ZipStorer(new FileStream(path, FileMode.Open, FileAccess.Read), ZipArchiveMode.Read)
                : new ZipStorer(new FileStream(path, FileMode.Open, FileAccess.ReadWrite), ZipArchiveMode.Update);
        }

        private static string EntryName(string name)
        {
            return name.Replace('\\', '/').TrimStart('/');
        }

        /// <summary>Adds the file under the name; the comment is kept by no entry (ZipArchive has none).</summary>
        public void AddFile(Compression method, string pathname, string filenameInZip, string comment)
        {
            ZipArchiveEntry entry = _archive.CreateEntry(EntryName(filenameInZip),
                method == Compression.Store ? CompressionLevel.NoCompression : CompressionLevel.Optimal);
            entry.LastWriteTime = File.GetLastWriteTime(pathname);
            using (Stream source = new FileStream(pathname, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (Stream target = entry.Open())
                source.CopyTo(target);
        }

        public bool FileExists(string filenameInZip)
        {
            return _archive.GetEntry(EntryName(filenameInZip)) != null;
        }

        /// <summary>Writes the entry to the destination file; false when the archive has no such entry.</summary>
        public bool ExtractFile(string filenameInZip, string destination)
        {
            ZipArchiveEntry entry = _archive.GetEntry(EntryName(filenameInZip));
            if (entry == null)
                return false;
            string dir = Path.GetDirectoryName(Path.GetFullPath(destination));
            Directory.CreateDirectory(dir);
            entry.ExtractToFile(destination, true);
            return true;
        }

        /// <summary>Writes the central directory and closes the file.</summary>
        public void Close()
        {
            _archive.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
