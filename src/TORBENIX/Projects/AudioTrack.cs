using System.Diagnostics;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// AudioTrack class
    /// </summary>
    public class AudioTrack : Track
    {
        /// <summary>
        /// Backing fields of the properties below.
        /// </summary>
        bool active;
        int srate;
        int channels;
        int delay;
        string lang;
        AudioFormatList list;

        public AudioTrack()
            : base()
        {
            list = new AudioFormatList();
        }

        [XmlElement()]
        public int Samplingrate
        {
            get { return srate; }
            set { srate = value; }
        }

        [XmlElement()]
        public int Mode
        {
            get { return channels; }
            set { channels = value; }
        }

        [XmlElement()]
        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }

        [XmlElement()]
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        [XmlElement()]
        public string LanguageCode
        {
            get { return lang; }
            set { lang = value; }
        }

        /// <summary>
        /// List of filters for this audio track
        /// </summary>
        [XmlArray("FormatList")]
        public AudioFormatList FormatList
        {
            [DebuggerStepThrough]
            get { return list; }
            [DebuggerStepThrough]
            set { list = value; }
        }

        [XmlElement()]
        public bool ResultingSubtitles { get; set; }

        [XmlElement()]
        public bool Music { get; set; }

        [XmlElement()]
        public bool Videolink { get; set; }

        [XmlElement()]
        public bool SplitGapless { get; set; }

        [XmlElement()]
        public bool Gapless { get; set; }

        public override object Clone()
        {
            AudioTrack track = (AudioTrack)base.Clone();
            track.list = list == null ? null : (AudioFormatList)list.Clone();
            return track;
        }

        public AudioFormatArea GetFinalAudioFormat(VideoTrack videoTrack)
        {
            // The format area that starts last, else the track's own format.
            AudioFormatArea area = list == null ? null : list.LastArea();
            if (area == null)
                area = new AudioFormatArea(channels, Bitrate, srate) { AudioType = TrackType, StartTime = videoTrack.FirstPts, EndTime = videoTrack.LastPts };
            return area;
        }

        /// <summary>
        /// Orders by bit rate, then sampling rate, then channel mode, and last by PID.
        /// </summary>
        public int CompareAudio(AudioTrack track)
        {
            int result = Bitrate.CompareTo(track.Bitrate);
            if (result == 0)
                result = Samplingrate.CompareTo(track.Samplingrate);
            if (result == 0)
                result = Mode.CompareTo(track.Mode);
            return result != 0 ? result : base.CompareTo(track);
        }

        /// <summary>
        /// Display text: type, language, bit rate and sampling rate, then the given parts.
        /// </summary>
        protected string ToString(params string[] parts)
        {
            return string.Format("{0} [{1}] {2} kbit/s {3} Hz {4}", TrackType, LanguageCode, Bitrate / 1000, Samplingrate, string.Join(" ", parts)).TrimEnd();
        }
    }
}
