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
        /// Fields for language and page.
        /// </summary>
        string lang;
        int page;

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
        [XmlElement()]
        public int SubtitlePage
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + "\r\n" + this.LanguageCode + " " + this.SubtitlePage;
        }
    }
}
