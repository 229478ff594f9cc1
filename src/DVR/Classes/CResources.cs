using System;
using System.Drawing;

namespace DVR.Classes
{
    public static class CResources
    {
        /// <summary>Handle of the icon of the user's screens.</summary>
        public static IntPtr hUserScreenMerkmal => SystemIcons.Application.Handle;
    }
}
