/*
 * Pictures taken from rendered menu files.
 */
using System;
using System.IO;
using TORBENIX.Projects.DiskConfiguration;

namespace DVR.Conversion
{
    public static class ConvertAuthoringWare
    {
        /// <summary>
        /// The thumbnail of a rendered menu (.mpg or .vob): its first frame, sized for a page of
        /// tracksPerMenu buttons, saved beside it as <name>_<projectMenuCount>.png. Returns its path.
        /// </summary>
        public static string BuildDvdMenuVobThumbnails2(int projectMenuCount, int tracksPerMenu, string vobFile)
        {
            string vob = VideoManager.Native(vobFile);
            string thumbnail = Path.ChangeExtension(vob, null) + "_" + projectMenuCount + ".png";
            int columns = Math.Max(1, (int)Math.Ceiling(Math.Sqrt(tracksPerMenu)));
            VideoManager.Ffmpeg("-i \"" + vob + "\" -frames:v 1 -s " + DiskConfig.Frame.Width / columns + "x" + DiskConfig.Frame.Height / columns + " \"" + thumbnail + "\"");
            return thumbnail;
        }
    }
}
