/*
 * Shows an OK-only message box whose icon follows the DialogType. The shorter overloads pass no
 * exception and ReportResult.No to the full one, which logs any exception and appends its message.
 */
using System;
using System.Windows.Forms;

namespace HS.Gui
{
    public static class MessageDialog
    {
        public static DialogResult Show(string text, string caption, DialogType type)
        {
            return Show(text, caption, type, null, ReportResult.No);
        }

        public static DialogResult Show(string text, string caption, DialogType type, Exception exception)
        {
            return Show(text, caption, type, exception, ReportResult.No);
        }

        /// <summary>Shows the text with the exception's message; the exception goes to the log.</summary>
        public static DialogResult Show(string text, string caption, DialogType type, Exception exception, ReportResult report)
        {
            // With an exception, the box shows the text, a blank line, then exception.Message.
            if (exception != null)
            {
                DVR.Basics.Log.Write(exception);
                text += "\n\n" + exception.Message;
            }
            // Information and Warning get their own icons; Error and any other value get the error
            // icon.
            MessageBoxIcon icon = type == DialogType.Information ? MessageBoxIcon.Information : type == DialogType.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Error;
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, icon);
        }
    }
}
