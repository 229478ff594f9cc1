/*
 * The main window as the burn dialog uses it: the disc menu worked on, the menu bar hidden while
 * a disc is made and shown again after, and the compatibility report in a window of its own.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX.Authoring
{
    public static class UiManager
    {
        /// <summary>The menu selected in the main window, else the open project's first laid out in pages; an empty one without.</summary>
        public static DiskMenu CurrentProjectMenu => Context.Menu ?? ProjectManager.Current?.GetDiskMenus().FirstOrDefault(menu => menu.MenuList.Count > 0) ?? new DiskMenu();

        /// <summary>Hides the main window's menu bar, so the project stays as it is while its disc is made.</summary>
        public static void SetMenuVisibility() => ShowMenu(false);

        public static void RestoreMenu() => ShowMenu(true);

        static void ShowMenu(bool visible)
        {
            if (Globals.MainWindow != null)
                Globals.MainWindow.MainMenuStrip.Visible = visible;
        }

        /// <summary>Shows the report's text in a window over the main window.</summary>
        public static void ShowCompatibilityReport(string path)
        {
            Form report = new Form { Text = "Compatibility report - " + Path.GetFileName(path), ClientSize = new Size(500, 400), StartPosition = FormStartPosition.CenterParent };
            report.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = File.ReadAllText(path) });
            report.Show(Globals.MainWindow);
        }
    }
}
