/*
 * Builds the uncut stretches of a video track from its cut areas. Each sorted cut area yields a
 * new area that runs from its end to the next area's start, or to the track's end after the last
 * area. The returned list holds these new areas alongside the cloned cut areas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using OBTARIX.Framework.ComponentModel;
using OBTARIX.Framework.Xml;
using OBTARIX.Framework.Licences;
using System.Drawing;
using System.Xml;

namespace TORBENIX.Projects
{
    using TORBENIX.Projects.FilterSystem;
    using Xml = TORBENIX.Projects.Xml;

    public class NeutralAreaList : BaseAreaList<BaseArea, NeutralAreaList>
    {
        #region ** methods

        public static NeutralAreaList GetReversedCutList(VideoTrack track)
        {
            NeutralAreaList list = track.CutBaseAreaList.Clone();

            // No cuts means no stretches, so an empty list comes back instead of null.
            if (list == null || list.Count < 1)
                return new NeutralAreaList();
            list.Sort(new AreaPointTime.Comparer());
            int index = 0;
            while (index < list.Count)
            {
                BaseArea area = list[index++].Clone() as BaseArea;
                area.From = area.To;

                if (index == list.Count)
                {
                    // The track end is Duration plus the That value of the track position, turned
                    // into a TimeSpan.
                    area.To = new AreaPoint(new TimeSpan(track.Duration + track.Position.That), Graphics.FromImage(track.CorrectedNextFrame));
                    if (list.Contains(area))
                        break;
                    list.Add(area);
                }
                else
                {
                    area.To = list[index].From;
                    index--;
                    while (list[index].From.That <= area.From.That)
                        index--;
                }
                if (!list.Contains(area))
                    list.Add(area);
            }
            return list.IsCollectionEmpty ? new NeutralAreaList() : list;
        }

        #endregion

    }
}
