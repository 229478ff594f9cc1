/*
 * A Blu-ray subtitle stream that adds a language code, carried by cloning and shown on a second
 * line of the display text.
 */
using System;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// Bluray subtitle track
    /// </summary>
    public class BdSubtitleTrack : OtherTrack
    {
        /// <summary>
        /// Field for the language.
        /// </summary>
        string lang;

        public BdSubtitleTrack()
            : base()
        {

        }

        #region ICloneable Members

        public override object Clone()
        {
            return base.Clone();
        }

        #endregion

        [XmlElement()]
        public string LanguageCode
        {
            get { return lang; }
            set { lang = value; }
        }

        public override string ToString()
        {
            // The language follows on a new line; a null language code adds an empty second line.
            return base.ToString() + "\r\n" + this.LanguageCode;
        }
        
    }
}
