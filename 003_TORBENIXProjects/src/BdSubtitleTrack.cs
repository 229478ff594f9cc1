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
        /// Field for the language; LanguageCode does not use it.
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
            // Returns null rather than a BdSubtitleTrack copy.
            return null;
        }

        #endregion

        /// <summary>
        /// venmember definition
        /// </summary>
        [XmlElement()]
        public string LanguageCode
        {
            // Always returns null; the setter keeps nothing.
            get { return null; }
            set { }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public override string ToString()
        {
            // Returns null.
            return null;
        }
        
    }
}
