/*
 * Builds the uncut stretches of a video track from its cut areas. Each sorted cut area yields a
 * new area that runs from its end to the next area's start, or to the track's end after the last
 * area. The returned list holds these new areas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace TORBENIX.Projects
{

    public class NeutralAreaList : BaseAreaList<BaseArea, NeutralAreaList>
    {
        #region ** methods

        public static NeutralAreaList GetReversedCutList(VideoTrack track)
        {
            List<CutArea> list = new List<CutArea>(track.CutList);

            // No cuts means no stretches, so an empty list comes back instead of null.
            if (list == null || list.Count < 1)
                return new NeutralAreaList();
            list.Sort();
            NeutralAreaList stretches = new NeutralAreaList();
            int index = 0;
            while (index < list.Count)
            {
                BaseArea area = new NeutralArea();
                area.StartTime = list[index].EndTime;
                area.Start = list[index++].End;

                if (index == list.Count)
                {
                    // The last stretch ends where the track ends.
                    area.EndTime = track.LastPts;
                    area.End = track.Size;
                }
                else
                {
                    area.EndTime = list[index].StartTime;
                    area.End = list[index].Start;
                }
                stretches.Add(area);
            }
            return stretches;
        }

        #endregion

    }
}
