/*
 * Wraps MessageBox.Show for the editor's messages, mapping its own MessageIcon to a WinForms icon
 * through Icon; one overload only informs, one passes the closing result to a callback, and one
 * turns a question's answer into a bool.
 */
using System.Windows.Forms;

namespace TORBENIX.GuiTools
{
    public static class MessageForm
    {
        private static MessageBoxIcon Icon(MessageIcon icon)
        {
            // Every value other than Warning, Info included, gets the information icon.
            return icon == MessageIcon.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information;
        }

        public static void Show(Form owner, string text, string caption, MessageIcon icon)
        {
            MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, Icon(icon));
        }

        /// <summary>Shows the message, then hands the answer to postEvent (when there is one).</summary>
        public static void Show(Form owner, string text, string caption, MessageIcon icon, PostEventHandler postEvent)
        {
            DialogResult result = MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, Icon(icon));
            // A null postEvent simply drops the answer.
            postEvent?.Invoke(result);
        }

        /// <summary>Asks the question; true for Yes or OK.</summary>
        public static bool Show(Form owner, string text, string caption, MessageIcon icon, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, bool topMost)
        {
            DialogResult result = MessageBox.Show(owner, text, caption, buttons, Icon(icon), defaultButton);
            return result == DialogResult.Yes || result == DialogResult.OK;
        }
    }
}
