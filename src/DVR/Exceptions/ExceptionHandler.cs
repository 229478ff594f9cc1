/*
 * Shows a missing file as a warning dialog titled with the application name and naming the file.
 */
using System.IO;
using HS.Gui;

namespace DVR.Exceptions
{
    public static class ExceptionHandler
    {
        public static void ShowFileNotFoundException(FileNotFoundException exception)
        {
            MessageDialog.Show(exception.FileName, ProductInformation.ApplicationName, DialogType.Warning, exception);
        }
    }
}
