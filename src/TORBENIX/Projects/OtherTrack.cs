using System;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// Other stream, like text, teletext or video
    /// </summary>
    public class OtherTrack : Track
    {
        /// <summary>
        /// Backing fields for Active and HasPts.
        /// </summary>
        bool active;
        bool pts;

        public OtherTrack()
            : base()
        {
        }

        #region Public Properties

        /// <summary>
        /// Is active?
        /// </summary>
        [XmlElement()]
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// Track has PTS?
        /// </summary>
        [XmlElement()]
        public bool HasPts
        {
            get { return pts; }
            set { pts = value; }
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            return base.Clone();
        }

        #endregion
    }
}
