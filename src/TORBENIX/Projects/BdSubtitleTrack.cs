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

        /// <summary>
        /// venmember definition
        /// </summary>
        public BdSubtitleTrack()
            : base()
        {

        }

        #region ICloneable Members

        /// <summary>
        /// venmember definition
        /// </summary>
        public override object Clone()
        {
            return base.Clone();
        }

        #endregion

        /// <summary>
        /// venmember definition
        /// </summary>
        [XmlElement()]
        public string LanguageCode
        {
            get { return lang; }
            set { lang = value; }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + "\r\n" + this.LanguageCode;
        }
        
    }
}
