/*
 * Keeps video tracks in a generic list and adds lookups by name, file name and key, a name-based
 * indexer next to the inherited integer one, and cloning through ICloneable.
 */
namespace TORBENIX.Projects
{
	using System;
	using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
	using Basics;
	
	public class VideoTrackList : System.Collections.Generic.List<VideoTrack>, ICloneable
	{
        #region Access to Elements of the List (instance)

        /// <summary>
        /// A string overload; the inherited Contains(VideoTrack) still searches by the tracks' own
        /// equality.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(string name)
        {
            return IndexByName(name) >= 0;
        }

		/// <summary>
		/// By file path or file name; -1 when absent, like the other lookups.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public int IndexByFilename(string name)
		{
			return FindIndex(track => track.FilePath == name || track.FileName == name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexByName(String name)
        {
            return FindIndex(track => track.Name == name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexByKey(string key)
        {
            return FindIndex(track => track.Key == key);
        }

		/// <summary>
		/// Hides the inherited List.IndexOf(VideoTrack). Calls made through a VideoTrackList
		/// reference reach this method, while calls through a List&lt;VideoTrack&gt; reference run
		/// the inherited search.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public int IndexOf(VideoTrack track)
		{
            return FindIndex(item => item == track);
		}

		/// <summary>
		/// A string indexer beside the inherited int indexer, so list["a"] and list[0] go to
		/// different members according to the argument's type.
		/// </summary>
		public VideoTrack this[String name]
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get 
			{
                int index = IndexByName(name);
                return index < 0 ? null : this[index];
            }
			// Replaces the first track with that name; with none it throws, like MenuList.
			[MethodImpl(MethodImplOptions.NoInlining)] set 
			{
                int index = IndexByName(name);
                if (index < 0)
                    throw new MemberAccessException();
                this[index] = value;
            }
		}
		#endregion

        /// <summary>
        /// Sorts by name, by the place in the project's recordings (PlaylistNumber) or by the date
        /// and time of the recording's file; Descending reverses the order.
        /// </summary>
        public void SortBy(DVR.Basics.RecordingOutputFields field, System.Windows.Forms.SortOrder order, Project project)
        {
            Comparison<VideoTrack> compare;
            switch (field)
            {
                case DVR.Basics.RecordingOutputFields.Name:
                    compare = (track1, track2) => track1.CompareByName(track2);
                    break;
                case DVR.Basics.RecordingOutputFields.PlaylistNumber:
                    compare = (track1, track2) => project.VideoTracks.IndexOf(track1).CompareTo(project.VideoTracks.IndexOf(track2));
                    break;
                default:
                    compare = (track1, track2) => System.IO.File.GetLastWriteTime(track1.FilePath).CompareTo(System.IO.File.GetLastWriteTime(track2.FilePath));
                    break;
            }
            Sort(order == System.Windows.Forms.SortOrder.Descending ? (track1, track2) => compare(track2, track1) : compare);
        }

        #region Interface Implementation: ICloneable

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            VideoTrackList tracks = new VideoTrackList();
            foreach (VideoTrack track in this)
                tracks.Add((VideoTrack)track.Clone());
            return tracks;
        }

        #endregion

        #region Init (instance)

		[MethodImpl(MethodImplOptions.NoInlining)] public VideoTrackList()
		{
		}

		#endregion

	} // class VideoTrackList
} // namespace TORBENIX.Projects
