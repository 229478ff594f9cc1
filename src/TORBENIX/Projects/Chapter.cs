/*
 * A chapter mark in a recording: a BaseArea position and time plus a name and an image file name,
 * both stored as XML attributes. It formats itself by filling placeholder tokens in a format
 * string, copies itself and compares through BaseArea.
 */
using System;
using System.Xml.Serialization;
using DVR.Basics;
using TORBENIX.Basics;
using System.Diagnostics;

namespace TORBENIX.Projects
{
    [global::System.Serializable()]
    public class Chapter : BaseArea, ICloneable, IComparable
    {

        #region Properties

        private string m_Name;
        private string m_ImageFilename;

        public Chapter()
            :
            base()
        { }

        public Chapter(long position, Timestamp time)
            :
            base(position, time)
        { }

        [XmlAttribute()]
        public string Name
        {
            [DebuggerStepThrough]
            get { return this.m_Name; }
            [DebuggerStepThrough]
            set { this.m_Name = value; }
        }

        [XmlAttribute()]
        public string ImageFilename
        {
            [DebuggerStepThrough]
            get { return this.m_ImageFilename; }
            [DebuggerStepThrough]
            set { this.m_ImageFilename = value; }
        }

        /// <summary>
        /// Number of the chapter in its list, from 1; the list keeps it.
        /// </summary>
        [XmlIgnore]
        public int Index { get; set; }

        #endregion

        #region ToString & BJ Format

        public override string ToString()
        {
            return ToString("sl&,utks/lkz'l/dlk");
        }

        /// <summary>
        /// Hands the tokens %name%, %numId%, %pos% and %imagefile%, with Name, Index, the Time text
        /// and ImageFilename, to Encoding.Translate; Time must not be null, because ToString is
        /// called on it.
        /// </summary>
        public override string ToString(string format)
        {
            return Encoding.Translate(format, 
                new string[]{ "%name%", "%numId%", "%pos%", "%imagefile%" },
                new object[] { this.Name, this.Index, this.StartTime.ToString(), this.ImageFilename });
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The copy starts from the default constructor and gets Name, ImageFilename and both
        /// ends.
        /// </summary>
        public override object Clone()
        {
            return new Chapter()
            {
                 Name          = this.Name,
                 ImageFilename = this.ImageFilename,
                 Start         = this.Start,
                 End           = this.End,
                 StartTime     = this.StartTime,
                 EndTime       = this.EndTime
            };
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// A null argument makes this chapter sort after it; every other case is decided by
        /// BaseArea.CompareTo.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;

            return base.CompareTo(obj);
        }

        #endregion
    }
}
