using System;
using System.Collections.Generic;

namespace TORBENIX.Projects
{
    /// <summary>
    /// venmember definition
    /// </summary>
    public class OtherTrackList : List<OtherTrack>, ICloneable
    {
        /// <summary>
        /// venmember definition
        /// </summary>
        public bool Contains(long pid)
        {
            return Get(pid) != null;
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public OtherTrack Get(long pid)
        {
            return Find(track => track.PID == pid);
        }

        #region ICloneable Members

        /// <summary>
        /// venmember definition
        /// </summary>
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
