/*
 * The disc configuration a menu is laid out for: the menu frame in pixels (PAL DVD).
 */
using System.Drawing;

namespace TORBENIX.Projects.DiskConfiguration
{
    public class DiskConfig
    {
        /// <summary>The DVD menu frame every layout, background and thumbnail is drawn in.</summary>
        public static readonly Size Frame = new Size(720, 576);

        /// <summary>The configuration of a project's settings; the menu frame is the same for all.</summary>
        public DiskConfig(ProgramSetting setting)
        {
        }

        public int Width => Frame.Width;

        public int Height => Frame.Height;
    }
}
