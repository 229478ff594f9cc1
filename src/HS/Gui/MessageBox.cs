/*
 * Passes its arguments unchanged to the Windows Forms message box and returns its result.
 */
using System.Windows.Forms;

namespace HS.Gui
{
    public static class MessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
