/*
 * Gives the rest of the interface the running main window.
 */
using System.Windows.Forms;
using TORBENIX.Projects;

namespace TORBENIX.Gui
{
    public static class UiService
    {
        /// <summary>The running main window.</summary>
        public static Form MainForm => Globals.MainWindow;
    }
}
