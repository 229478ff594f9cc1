/*
 * The main window: its menu bar and the workspace area. Each part of the program adds the menu
 * entries that open its dialogs or run its actions.
 */
using System;
using System.Windows.Forms;

namespace TORBENIX
{
    public class MainWindow : Form
    {
        private readonly MenuStrip mainMenu = new MenuStrip();
        private readonly ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");

        public MainWindow()
        {
            Text = "TORBENIX";
            Width = 900;
            Height = 600;
            WorkspaceView = new WorkspaceView { Dock = DockStyle.Fill };
            fileMenu.DropDownItems.Add("E&xit", null, (s, e) => Close());
            mainMenu.Items.Add(fileMenu);
            Controls.Add(WorkspaceView);
            Controls.Add(mainMenu);
            MainMenuStrip = mainMenu;
        }

        public MenuStrip MainMenu => mainMenu;

        public WorkspaceView WorkspaceView { get; }
    }
}
