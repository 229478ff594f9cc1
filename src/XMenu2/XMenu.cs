/*
 * Captures a bitmap of the screen showing the main window, or of the primary screen when there is
 * no main window.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XMenu2
{
    public static class XMenu
    {
        /// <summary>A picture of the screen the main window is on.</summary>
        public static Bitmap TakeScreenshot()
        {
            Form main = TORBENIX.Gui.UiService.MainForm;
            // On several monitors, Screen.FromControl picks the one holding most of the window.
            Rectangle bounds = main != null ? Screen.FromControl(main).Bounds : Screen.PrimaryScreen.Bounds;
            Bitmap picture = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(picture))
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            // The caller owns the bitmap and must dispose it.
            return picture;
        }
    }
}
