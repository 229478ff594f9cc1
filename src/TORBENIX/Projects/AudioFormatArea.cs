/*
 * Holds an audio format change as a timeline area: the target track type, a generic mode, bitrate
 * and sampling rate, an E-AC-3 flag, and AC-3 channel and low-frequency modes. Each setting is a
 * public property marked for XML element serialization. Clone copies the base area state and then
 * every setting into a new instance. The type is Ac3 unless it is set.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.Design.Serialization;

namespace TORBENIX.Projects
{

    public class AudioFormatArea : BaseArea
    {
        #region ** fields

        /// <summary>
        /// Starts at Ac3, so both the parameterless constructor and the mode/bitrate/samplingrate
        /// constructor give an AC-3 area until AudioType is set.
        /// </summary>
        TrackType type = TrackType.Ac3Audio;
        int mode;
        int bitrate;
        int samplingrate;
        bool _eac3;

        Ac3AudioTrack.Ac3Mode ac3ChannelMode;
        Ac3AudioTrack.LfMode ac3LfMode;

        static readonly string[] SpecialChars = { "[", "]", "Min(", ")" };
        #endregion

        #region ** ctor

        /// <summary>
        /// Start and end points are both zero, and the other constructors chain here, so every
        /// instance starts with an empty span.
        /// </summary>
        public AudioFormatArea()
            : base()
        {
        }

        public AudioFormatArea(int mode, int bitrate, int samplingrate)
            :this()
        {
            this.mode = mode;
            this.bitrate = bitrate;
            this.samplingrate = samplingrate;
        }

        public AudioFormatArea(Ac3AudioTrack.Ac3Mode channelMode, Ac3AudioTrack.LfMode lfMode, int bitrate, int samplingrate, bool _eac3)
            : this()
        {
            this.ac3ChannelMode = channelMode;
            this.ac3LfMode = lfMode;
            this.bitrate = bitrate;
            this.samplingrate = samplingrate;
            this.type = TrackType.Ac3Audio;
            this._eac3 = _eac3;
        }
        #endregion

        #region ** properties

        [XmlElement]
        public TrackType AudioType
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// The setters here and below do no checks, so any int, including zero or a negative value,
        /// is stored and serialized as it is.
        /// </summary>
        [XmlElement]
        public int Mode
        {
            get { return mode; }
            set { this.mode = value; }
        }

        [XmlElement]
        public int Bitrate
        {
            get { return bitrate; }
            set { this.bitrate = value; }
        }

        [XmlElement]
        public int Samplingrate
        {
            get { return samplingrate; }
            set { this.samplingrate = value; }
        }

        [XmlElement]
        public bool EAC3
        {
            get { return this._eac3; }
            set { this._eac3 = value; }
        }

        [XmlElement]
        public Ac3AudioTrack.Ac3Mode Ac3ChannelMode
        {
            get { return ac3ChannelMode; }
            set { this.ac3ChannelMode = value; }
        }

        [XmlElement]
        public Ac3AudioTrack.LfMode Ac3LfMode
        {
            get { return ac3LfMode; }
            set { this.ac3LfMode = value; }
        }
        
        #endregion

        public override object Clone()
        {
            // Built with the parameterless constructor, so no argument fields are set before the
            // property copies below; CopyTo fills in the base area state.
            AudioFormatArea _area = new AudioFormatArea();
            base.CopyTo(_area);
            _area.AudioType = this.AudioType;
            _area.Ac3ChannelMode = this.Ac3ChannelMode;
            _area.Ac3LfMode = this.Ac3LfMode;
            _area.Mode = this.Mode;
            _area.Bitrate = this.Bitrate;
            _area.Samplingrate = this.Samplingrate;
            _area.EAC3 = this.EAC3;
            return _area;
        }

        public override string ToString()
        {
            // The wording comes from the type's ToString text, so changing AudioType changes this
            // label.
            return "Change to " + AudioType.ToString() + " Audio Format";
        }
    }
}
