/*
 * Copies a byte range out of a file, such as a recording, into a new file.
 */
using System.IO;

namespace DVR.Classes
{
    public static class SampleVideoFile
    {
        /// <summary>Copies size bytes of the source, from the position on, into the destination file.</summary>
        public static void CreateSampleVideoFile(long position, int size, string source, string destination)
        {
            byte[] buffer = new byte[size];
            int read;
            using (FileStream input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                input.Seek(position, SeekOrigin.Begin);
                // A single Read may return fewer bytes than asked for, and does near the end of
                // the source; only the bytes read are written.
                read = input.Read(buffer, 0, size);
            }
            using (FileStream output = new FileStream(destination, FileMode.Create, FileAccess.Write))
                output.Write(buffer, 0, read);
        }
    }
}
