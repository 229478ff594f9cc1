/*
 * Pairs a language with a text for XML storage: the language is written as the Lang attribute and
 * the text as the element content, and ToString shows only the text.
 */
using System;
using System.Xml.Serialization;

namespace TORBENIX.Projects.DiskMenus
{
    [Serializable()]
    public class LanguageItem
    {
        private string m_Language, m_Text;

        public LanguageItem()
        {
            // Default constructor for the XML serializer
        }

        public LanguageItem(string lang, string text)
        {
            m_Language = lang;
            m_Text     = text;
        }

        [XmlAttribute("Lang")]
        public string Language
        {
            get { return this.m_Language; }
            set { this.m_Language = value; }
        }

        [XmlText()]
        public string Text
        {
            get { return this.m_Text; }
            set { this.m_Text = value; }
        }

        /// <summary>
        /// Returns null while no text has been set.
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }
    }
}
