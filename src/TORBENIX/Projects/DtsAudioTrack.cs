/*
 * A DTS audio track; all its data and behaviour come from AudioTrack.
 */
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// DtsAudioTrack class
    /// </summary>
    public class DtsAudioTrack : AudioTrack
    {
        public DtsAudioTrack()
            : base()
        {
        }
    }
}
