/*
 * A non-audio track that adds a language code, stored as an XML element. Its copy takes the stream
 * fields and the language code, and ToString puts the language code on a second line after the
 * base text.
 */
using System;
using System.Xml.Serialization;
using DVR.Basics;

namespace TORBENIX.Projects
{
    [global::System.Serializable()]
    public class SubtitleTrack : OtherTrack
    {
        private string m_LanguageCode;

        #region Constructor

        public SubtitleTrack() :
            base()
        { }

        #endregion

        [XmlElement()]
        public string LanguageCode
        {
            get { return this.m_LanguageCode; }
            set { this.m_LanguageCode = value; }
        }

        #region ICloneable Member

        public override object Clone()
        {
            SubtitleTrack track = new SubtitleTrack();

            track.StreamId     = this.StreamId;
            track.VBR          = this.VBR;
            track.Bitrate      = this.Bitrate;
            track.PID          = this.PID;
            track.TrackType         = this.TrackType;
            track.LanguageCode = this.LanguageCode;

            return track;
        }

        #endregion

        /// <summary>
        /// With no language code the second line is empty, since concatenating null adds nothing.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + "\r\n" + this.LanguageCode;
        }
    }
}
