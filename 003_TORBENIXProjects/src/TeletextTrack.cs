using System;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// venmember definition
    /// </summary>
    public class TeletextTrack : OtherTrack
    {
        /// <summary>
        /// Fields for language and page; the properties do not use them.
        /// </summary>
        string lang;
        int page;

        #region ICloneable Members

        /// <summary>
        /// venmember definition
        /// </summary>
        public override object Clone()
        {
            // Returns null rather than a TeletextTrack copy.
            return null;
        }

        #endregion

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
        /// venmember definition
        /// </summary>
        [XmlElement()]
        public int SubtitlePage
        {
            // Always returns 0, whatever page was set.
            get { return 0; }
            set { }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public override string ToString()
        {
            // Returns null, so it cannot be used as display text.
            return null;
        }
    }
}
