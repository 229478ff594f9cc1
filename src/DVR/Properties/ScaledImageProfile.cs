/*
 * The size, 32 by 32 pixels, of the support request icon.
 */
using System.Drawing;

namespace DVR.Properties
{
    public static class ScaledImageProfile
    {
        public static Size SupportRequestIconSize => new Size(32, 32);
    }
}
