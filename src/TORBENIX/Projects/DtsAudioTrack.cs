using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// DtsAudioTrack class
    /// </summary>
    public class DtsAudioTrack : AudioTrack
    {
        /// <summary>
        /// venmember definition
        /// </summary>
        public DtsAudioTrack()
            : base()
        {
        }
    }
}
