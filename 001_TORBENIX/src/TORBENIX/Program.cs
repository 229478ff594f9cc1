/*
 * The program's start: runs the main window.
 */
using System;
using System.Windows.Forms;

namespace TORBENIX
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
