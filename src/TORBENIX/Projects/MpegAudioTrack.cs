/*
 * Describes an audio track that may be MPEG audio, AAC or AC3, storing the AAC type and profile,
 * the layer, the MPEG ID, the channel format and a CRC flag for XML. The getters hide fields that
 * do not apply to the track's Type by returning -1, false or _None. ToString and CompareTo choose
 * their output or comparison from Type and from whether an AAC type is set.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using DVR.Basics;

namespace TORBENIX.Projects
{
    [global::System.Serializable()]
    public class MpegAudioTrack : AudioTrack
    {
        private AacTypes m_AacType;
        private AacProfiles m_AacProfile;
        private Mp2Format m_Format;
        private int m_MpegID, m_Layer;
        private bool m_CRC;

        private static readonly string[] m_Hz = new string[] { "48/44/32 KHz", "24/22.05/16 KHz", "reserved", "12/11.025/8 KHz", };

        /// <summary>
        /// The XmlEnum names equal the member names, which fixes the text written to XML for each
        /// value.
        /// </summary>
        public enum Mp2Format
        {
            [XmlEnum("Mono")]
            Mono,
            [XmlEnum("SingleChannel")]
            SingleChannel,
            [XmlEnum("JointStereo")]
            JointStereo,
            [XmlEnum("DualChannel")]
            DualChannel,
            [XmlEnum("Stereo")]
            Stereo
        }

        public enum AacTypes
        {
            [XmlEnum("MPEG4_AAC")]
            MPEG4_AAC,
            [XmlEnum("MPEG2_AAC")]
            MPEG2_AAC,
            [XmlEnum("_None")]
            _None
        }

        public enum AacProfiles
        {
            [XmlEnum("Main")]
            Main,
            [XmlEnum("Low")]
            Low,
            [XmlEnum("SSR")]
            SSR,
            [XmlEnum("LTP")]
            LTP,
            /// <summary>
            /// The profiles are numbered 0 to 3 and _None is 99, so a track whose profile was never
            /// set holds Main, not _None.
            /// </summary>
            [XmlEnum("_None")]
            _None = 99
        }

        [XmlElement()]
        public MpegAudioTrack.AacTypes AacType
        {
            get { return this.m_AacType; }
            set { this.m_AacType = value; }
        }

        /// <summary>
        /// Gives _None whenever AacType is _None, whatever profile was stored.
        /// </summary>
        [XmlElement()]
        public MpegAudioTrack.AacProfiles AacProfile
        {
            get {
                if (!this.IsAac)
                    return AacProfiles._None;

                return this.m_AacProfile; 
            }
            set { this.m_AacProfile = value; }
        }

        [XmlElement()]
        public MpegAudioTrack.Mp2Format Format
        {
            get { return this.m_Format; }
            set { this.m_Format = value; }
        }

        [XmlElement()]
        public int Layer
        {
            // Only AC3 tracks hide the layer; AAC tracks still return the stored value.
            get { 
                if(this.TrackType == TrackType.Ac3Audio)
                    return -1;

                return m_Layer; 
            }
            set { this.m_Layer = value; }
        }

        [XmlElement()]
        public int MpegID
        {
            get {
                if (this.TrackType == TrackType.Ac3Audio || this.TrackType == TrackType.AacAudio)
                    return -1;

                return m_MpegID;
            }
            set { this.m_MpegID = value; }
        }

        [XmlElement()]
        public bool CRC
        {
            get {
                if (this.TrackType == TrackType.Ac3Audio || this.TrackType == TrackType.AacAudio)
                    return false;

                return m_CRC;
            }
            set { this.m_CRC = value; }
        }

        #region Constructor

        public MpegAudioTrack() :
            base() 
        { }

        #endregion

        #region ICloneable Member

        /// <summary>
        /// Values are copied through the getters, so an AC3 copy receives Layer -1, MpegID -1 and
        /// CRC false, and a non-AAC copy receives AacProfile _None, rather than the stored fields.
        /// </summary>
        public override object Clone()
        {
            MpegAudioTrack track = new MpegAudioTrack();

            track.ResultingSubtitles = this.ResultingSubtitles;
            track.Music = this.Music;
            track.Videolink    = this.Videolink;
            track.SplitGapless = this.SplitGapless;
            track.Gapless      = this.Gapless;
            track.LanguageCode = this.LanguageCode;
            track.StreamId     = this.StreamId;
            track.VBR          = this.VBR;
            track.Bitrate      = this.Bitrate;
            track.PID          = this.PID;
            track.Position     = this.Position;
            track.TrackType         = this.TrackType;

            track.AacType    = this.AacType;
            track.AacProfile = this.AacProfile;
            track.Format     = this.Format;
            track.CRC        = this.CRC;
            track.Layer      = this.Layer;
            track.MpegID     = this.MpegID;

            return track;
        }

        #endregion

        /// <summary>
        /// A null argument sorts before this track. Two AAC tracks use CompareAac, two non-AAC
        /// tracks use CompareMp2 and one of each uses CompareMisc. A plain AudioTrack goes to
        /// CompareAudio, and any other object gives -1.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj == null)
                return 1;

            AudioTrack    audio = obj as AudioTrack;
            MpegAudioTrack mpeg = obj as MpegAudioTrack;

            if (mpeg != null && this.IsAac)
            {
                // If both are AAC
                if (mpeg.IsAac)
                    return this.CompareAac(mpeg);
                else
                    return this.CompareMisc(mpeg);
            }
            else if (mpeg != null && !this.IsAac)
            {
                // If both are MP2
                if (!mpeg.IsAac)
                    return this.CompareMp2(mpeg);
                else
                    return this.CompareMisc(mpeg);
            }
            else if (audio != null)
                return this.CompareAudio(audio);

            else
                return -1;
        }

        /// <summary>
        /// Two AAC tracks: by AAC type and profile, then as audio tracks.
        /// </summary>
        int CompareAac(MpegAudioTrack track)
        {
            int result = AacType.CompareTo(track.AacType);
            if (result == 0)
                result = AacProfile.CompareTo(track.AacProfile);
            return result != 0 ? result : CompareAudio(track);
        }

        /// <summary>
        /// Two MPEG audio tracks: by MPEG ID and layer, then as audio tracks.
        /// </summary>
        int CompareMp2(MpegAudioTrack track)
        {
            int result = MpegID.CompareTo(track.MpegID);
            if (result == 0)
                result = Layer.CompareTo(track.Layer);
            return result != 0 ? result : CompareAudio(track);
        }

        /// <summary>
        /// AAC against MPEG audio: the AAC track sorts first.
        /// </summary>
        int CompareMisc(MpegAudioTrack track)
        {
            return IsAac ? -1 : 1;
        }

        /// <summary>
        /// m_AacType defaults to MPEG4_AAC, the first enum member, so a new track counts as AAC
        /// until AacType is set to _None.
        /// </summary>
        /// <summary>
        /// Bit rates (kbit/s) by bitrate_index 1-14: MPEG-1 layers I, II, III (ISO/IEC 11172-3
        /// 2.4.2.3), then the lower sampling frequencies' layer I and layers II and III (ISO/IEC
        /// 13818-3 2.4.2.3).
        /// </summary>
        static readonly int[][] m_Bitrates =
        {
            new[] { 32, 64, 96, 128, 160, 192, 224, 256, 288, 320, 352, 384, 416, 448 },
            new[] { 32, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384 },
            new[] { 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 },
            new[] { 32, 48, 56, 64, 80, 96, 112, 128, 144, 160, 176, 192, 224, 256 },
            new[] { 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 },
        };

        /// <summary>
        /// Takes the format from the first audio frame header at or after offset: MPEG ID, layer,
        /// CRC, sampling rate, bit rate and mode (channels); false when there is none.
        /// </summary>
        public bool ReadHeader(byte[] data, int offset)
        {
            for (int i = offset; i + 4 <= data.Length; i++)
            {
                int id = (data[i + 1] >> 3) & 1, layer = 4 - ((data[i + 1] >> 1) & 3), index = data[i + 2] >> 4, frequency = (data[i + 2] >> 2) & 3;
                if (data[i] != 0xFF || (data[i + 1] & 0xF0) != 0xF0 || layer == 4 || index == 0 || index == 15 || frequency == 3)
                    continue;
                MpegID = id;
                Layer = layer;
                CRC = (data[i + 1] & 1) == 0;
                Samplingrate = new[] { 22050, 24000, 16000, 44100, 48000, 32000 }[id * 3 + frequency];
                Bitrate = 1000 * m_Bitrates[id == 1 ? layer - 1 : layer == 1 ? 3 : 4][index - 1];
                Format = new[] { Mp2Format.Stereo, Mp2Format.JointStereo, Mp2Format.DualChannel, Mp2Format.SingleChannel }[data[i + 3] >> 6];
                Mode = Format == Mp2Format.SingleChannel ? 1 : 2;
                return true;
            }
            return false;
        }

        public bool IsAac
        {
            get { return m_AacType != AacTypes._None; }
        }

        /// <summary>
        /// The AAC branch labels MPEG2_AAC as MPEG-2 and every other type as MPEG-4. The last
        /// branch serves MPEG audio and every other Type. For example Layer 2, Stereo, MpegID 1 and
        /// CRC on pass "Layer 2 / Stereo ", "InArc" and "/ CRC" to the base ToString.
        /// </summary>
        public override string ToString()
        {
            if (this.TrackType == TrackType.AacAudio)
            {
                string adType   = "MPEG-" + (m_AacType == AacTypes.MPEG2_AAC ? "2" : "4");
                string aProfile = " / "   + m_AacProfile.ToString();

                return base.ToString(adType, aProfile);
            }
            else if (this.TrackType == TrackType.Ac3Audio)
            {
                string layer = this.TrackType == TrackType.Ac3Audio ? "AC3" : "";

                return base.ToString(layer);
            }
            else
            {
                string mp2 = string.Format("Layer {0} / {1} ", m_Layer, m_Format);
                string mid = m_MpegID == 1 ? "InArc" : "Not InArc";
                string crc = m_CRC ? "/ CRC" : "";

                return base.ToString(mp2, mid, crc);
            }
        }

    }
}
