/*
 * Pictures for MPEG menu backgrounds.
 */
using System.Drawing;
using TORBENIX.Projects.DiskConfiguration;

namespace DVR.Conversion
{
    public static class MpgCreator
    {
        /// <summary>The blank menu background: a black picture of the menu frame.</summary>
        public static Image GetMenuBackground()
        {
            Bitmap background = new Bitmap(DiskConfig.Frame.Width, DiskConfig.Frame.Height);
            using (Graphics g = Graphics.FromImage(background))
                g.Clear(Color.Black);
            return background;
        }
    }
}
