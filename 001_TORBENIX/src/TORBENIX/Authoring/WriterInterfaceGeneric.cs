/*
 * A disc writer (the burn dialog's Interface; WriterInterfaceImgBurn). Declared here with only
 * what the authoring's Write and Image steps call (AuthoringDVD); the burn dialog's part completes
 * it. Progress goes to progressHandle as WM_UPDATE_PROGRESS, laid out as AithoringProgressControl
 * reads it.
 */
using System;

namespace TORBENIX.Authoring
{
    public abstract class WriterInterfaceGeneric
    {
        /// <summary>Writes the DVD-Video disc folder (VIDEO_TS inside) to the disc in the selected drive.</summary>
        public abstract bool WriteDVD(string folder, IntPtr progressHandle);

        /// <summary>Makes an ISO image of the DVD-Video disc folder.</summary>
        public abstract bool CreateDvdImage(string videoTsFolder, string imagePath, IntPtr progressHandle);
    }
}
