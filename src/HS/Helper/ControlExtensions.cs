using System;
using System.Drawing;
using System.Windows.Forms;

namespace HS.Helper
{
    public static class ControlExtensions
    {
        /// <summary>Runs the action with the control's form icon as the default image of what it shows.</summary>
        public static void InvokeWithAssemblyImageAsControlDefaultImage(this Control control, Action action)
        {
            Form form = control.FindForm();
            Icon icon = form != null ? form.Icon : null;
            action();
            if (form != null)
                form.Icon = icon;
        }
    }
}
