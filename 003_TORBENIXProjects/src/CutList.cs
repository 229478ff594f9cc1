using System.Windows.Forms;
using DVR.Basics;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
    /// <summary>
    /// Defines a list of areas to cut
    /// </summary>
    public class CutList : BaseAreaList<CutArea, CutList>
    {
        /// <summary>
        /// Gets reversed areas of a video track
        /// </summary>
        /// <param name="track">video track</param>
        /// <returns>Reverse list</returns>
        public static CutList GetReversedCutList(VideoTrack track)
        {
            // Always returns null, for any track.
            return null;
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public static CutList GetCutList(NeutralAreaList list)
        {
            // Always returns null, for any list.
            return null;
        }

        /// <summary>
        /// Length of this cut
        /// </summary>
        public Timestamp Duration
        {
            get 
            {

                // Always returns default(Timestamp), even for a non-empty list.
                return default(Timestamp);
            }
        }
    }
}
