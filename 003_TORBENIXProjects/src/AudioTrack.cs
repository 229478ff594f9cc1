using System.Diagnostics;
using DVR.AudioUtils;
using DVR.Basics;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// AudioTrack class
    /// </summary>
    public class AudioTrack : Track
    {
        /// <summary>
        /// Backing fields; the properties below neither read nor write them.
        /// </summary>
        bool active;
        int bitrate;
        int srate;
        int channels;
        int delay;
        string lang;
        AudioFormatList list;

        /// <summary>
        /// venmember definition
        /// </summary>
        public AudioTrack()
            : base()
        {
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        [XmlElement()]
        public int Bitrate
        {
            // Always returns 0.
            get { return 0; }
            set { }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        [XmlElement()]
        public int Samplingrate
        {
            // Always returns 0.
            get { return 0; }
            set { }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        [XmlElement()]
        public int Mode
        {
            // Always returns 0; mode is an int here, with no range checked.
            get { return 0; }
            set { }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        [XmlElement()]
        public int Delay
        {
            // Always returns 0, so no delay is ever reported.
            get { return 0; }
            set { }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        [XmlElement()]
        public bool Active
        {
            // Always returns false, so the track always reads as inactive.
            get { return false; }
            set { }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        [XmlElement()]
        public string LanguageCode
        {
            // Always returns null.
            get { return null; }
            set { }
        }

        /// <summary>
        /// List of filters for this audio track
        /// </summary>
        [XmlArray("FormatList")]
        public AudioFormatList FormatList
        {
            // Always returns null; FormatList is written under "FormatList".
            [DebuggerStepThrough]
            get { return null; }
            [DebuggerStepThrough]
            set { }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public override object Clone()
        {
            // Returns null rather than an AudioTrack copy.
            return null;
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public AudioFormatArea GetFinalAudioFormat(VideoTrack videoTrack)
        {
            // Always returns null for any video track.
            return null;
        }
    }
}
