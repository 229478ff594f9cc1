using System.Drawing;
using System.Windows.Forms;

namespace DVR.Classes
{
    /// <summary>Gives controls the device product's skin colours.</summary>
    public static class SkinHandler
    {
        public static Color BackColor = SystemColors.Window;
        public static Color ForeColor = SystemColors.WindowText;

        /// <summary>Skins the controls of the collection (and those copied into it) with their children.</summary>
        public static void ApplySkin(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
                Apply(control);
            foreach (Control control in controls.Copies())
                Apply(control);
        }

        private static void Apply(Control control)
        {
            if (control == null)
                return;
            control.BackColor = BackColor;
            control.ForeColor = ForeColor;
            foreach (Control child in control.Controls)
                Apply(child);
        }
    }
}
