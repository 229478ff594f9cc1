/*
 * Standard file dialogs for the documents the program reads.
 */
using System.Windows.Forms;

namespace DVR.Basics
{
    public static class DocumentManager
    {
        /// <summary>Asks for files of the given format; null when the user cancels.</summary>
        public static string[] ShowOpen(FileFormats formats, bool multiselect, bool checkFileExists, bool showReadOnly)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = GetFilter(formats) + "|All files (*.*)|*.*";
                dialog.Multiselect = multiselect;
                dialog.CheckFileExists = checkFileExists;
                dialog.ShowReadOnly = showReadOnly;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : null;
            }
        }

        static string GetFilter(FileFormats formats)
        {
            switch (formats)
            {
                default:
                    return "Recordings (*.ts;*.m2ts;*.mts)|*.ts;*.m2ts;*.mts";
            }
        }
    }
}
