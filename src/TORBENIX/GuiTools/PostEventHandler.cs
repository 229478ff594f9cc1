using System.Windows.Forms;

namespace TORBENIX.GuiTools
{
    /// <summary>Called with the answer after a message was closed.</summary>
    public delegate void PostEventHandler(DialogResult result);
}
