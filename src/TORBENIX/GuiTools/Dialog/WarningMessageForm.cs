/*
 * Passes a message with its owner, text, caption and icon on to MessageForm.Show.
 */
using System.Windows.Forms;

namespace TORBENIX.GuiTools.Dialog
{
    public static class WarningMessageForm
    {
        public static void Show(Form owner, string text, string caption, MessageIcon icon, bool topMost)
        {
            MessageForm.Show(owner, text, caption, icon);
        }
    }
}
