using System.Windows.Forms;

namespace HS.Gui
{
    public class MessageBoxExtended
    {
        /// <summary>Shows the text (in the given language) with its caption.</summary>
        public DialogResult dlgStart(Dialog.Language language, string caption, string text)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
