/*
 * A list of audio tracks with lookups by PID, a sort by ascending PID and a deep copy. Both
 * lookups scan in order and act on the first track with that PID, and Get returns null when none
 * matches.
 */
using System;
using System.Collections.Generic;
using DVR.Basics;

namespace TORBENIX.Projects
{
    [global::System.Serializable()]
    public class AudioTrackList : List<AudioTrack>, ICloneable
    {
        #region Search by PID

        public bool Contains(long pid)
        {
            foreach (AudioTrack track in this)
                if (track.PID == pid)
                    return true;

            return false;
        }

        public AudioTrack Get(long pid)
        {
            foreach (AudioTrack track in this)
                if (track.PID == pid)
                    return track;

            return null;
        }

        #endregion

        #region Sorting

        public void SortByPID()
        {
            this.Sort(new AudioTrackSortByPid());
        }

        #region Helper classes

        class AudioTrackSortByPid : IComparer<AudioTrack>
        {
            public int Compare(AudioTrack track1, AudioTrack track2)
            {
                // Uses explicit comparisons instead of subtraction, since the difference of two
                // PIDs could overflow or not fit the int result.
                if (track1.PID == track2.PID)
                    return 0;
                else if (track1.PID < track2.PID)
                    return -1;

                return 1;
            }
        }

        #endregion

        #endregion

        #region ICloneable Member

        /// <summary>
        /// Each track is copied through its own Clone, so the new list shares no track objects.
        /// </summary>
        public object Clone()
        {
            AudioTrackList tracks = new AudioTrackList();

            foreach (AudioTrack track in this)
                tracks.Add((AudioTrack)track.Clone());

            return tracks;
        }

        #endregion
    }
}
