/*
 * The workspace area of the main window.
 */
using System.Windows.Forms;

namespace TORBENIX
{
    public class WorkspaceView : UserControl
    {
    }
}
