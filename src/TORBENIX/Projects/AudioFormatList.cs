/*
 * Closes BaseAreaList's self-referencing type parameter by passing itself as L, so inherited code
 * that builds an L produces an AudioFormatList; it adds one lookup from a Timestamp to an area.
 */
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using DVR.Basics;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
	public class AudioFormatList : BaseAreaList<AudioFormatArea, AudioFormatList>
	{
		/// <summary>
		/// Returns the BaseArea which covers the given timecode
		/// </summary>
		/// <param name="timestamp">Timecode</param>
		/// <returns>BaseArea or null</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AudioFormatArea GetAudioFormatArea(Timestamp timestamp) {
			return FindArea(timestamp);
		}
	}
}
