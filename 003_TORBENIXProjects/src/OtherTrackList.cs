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
            // Always returns false, whatever the list holds.
            return false;
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public OtherTrack Get(long pid)
        {
            // Always returns null, even when a track with this PID is in the list.
            return null;
        }

        #region ICloneable Members

        /// <summary>
        /// venmember definition
        /// </summary>
        public object Clone()
        {
            // Returns null rather than a copy of the list.
            return null;
        }

        #endregion
        
    }
}
