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
            return GetCutList(NeutralAreaList.GetReversedCutList(track));
        }

        public static CutList GetCutList(NeutralAreaList list)
        {
            CutList cuts = new CutList();
            foreach (BaseArea area in list)
                cuts.Add(new CutArea(area.StartTime, area.EndTime) { Start = area.Start, End = area.End });
            return cuts;
        }

        /// <summary>
        /// Length of this cut
        /// </summary>
        public Timestamp Duration
        {
            get 
            {
                long ticks = 0;
                foreach (CutArea area in this)
                    if (area.Duration != null)
                        ticks += area.Duration.Ticks;
                return new Timestamp(ticks);
            }
        }
    }
}
