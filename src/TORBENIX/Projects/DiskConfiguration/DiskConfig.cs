/*
 * The disc configuration a menu is laid out for: the menu frame in pixels (PAL DVD); and the disc
 * a project is made for: what it holds, and whether the media info fits the bitrate to it.
 */
using System.Drawing;
using TORBENIX.Gui;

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

        /// <summary>The configuration of a project's disc: TotalSize MB, a DVD-5 while that is 0.</summary>
        public DiskConfig(Project project)
        {
            CapacityMB = project.TotalSize > 0 ? project.TotalSize : Capacity(DiskTypes.Dvd5);
        }

        /// <summary>MB a disc of the type holds.</summary>
        public static int Capacity(DiskTypes type) => type == DiskTypes.Dvd9 ? 8152 : 4482;

        public int CapacityMB { get; set; }

        /// <summary>The media info takes the video bitrate that fills the disc, not the project's own.</summary>
        public bool BestFitBitrateForFullDisk { get; set; }

        public int Width => Frame.Width;

        public int Height => Frame.Height;
    }
}
