/*
 * A teletext stream with a language code and a subtitle page number, both shown on a second line
 * of the display text.
 */
using System;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    public class TeletextTrack : OtherTrack
    {
        /// <summary>
        /// Fields for language and page.
        /// </summary>
        string lang;
        int page;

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

        [XmlElement()]
        public int SubtitlePage
        {
            get { return page; }
            set { page = value; }
        }

        public override string ToString()
        {
            // For example, language "deu" and page 150 give the inherited text, a line break, then
            // "deu 150".
            return base.ToString() + "\r\n" + this.LanguageCode + " " + this.SubtitlePage;
        }
    }
}
