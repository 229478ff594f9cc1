/*
 * A list of non-audio tracks that finds tracks by PID and clones each track into a new list.
 */
using System;
using System.Collections.Generic;

namespace TORBENIX.Projects
{
    public class OtherTrackList : List<OtherTrack>, ICloneable
    {
        public bool Contains(long pid)
        {
            return Get(pid) != null;
        }

        public OtherTrack Get(long pid)
        {
            // Find returns the first match, so with duplicate PIDs only the first is found; with
            // no match it returns null.
            return Find(track => track.PID == pid);
        }

        #region ICloneable Members

        public object Clone()
        {
            OtherTrackList tracks = new OtherTrackList();
            foreach (OtherTrack track in this)
                tracks.Add((OtherTrack)track.Clone());
            return tracks;
        }

        #endregion
        
    }
}
