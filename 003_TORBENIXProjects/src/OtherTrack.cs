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
        /// Backing fields for Active and HasPts; the properties do not use them.
        /// </summary>
        bool active;
        bool pts;

        /// <summary>
        /// venmember definition
        /// </summary>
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
            // Always returns false, so the track always reads as inactive.
            get { return false; }
            set { }
        }

        /// <summary>
        /// Track has PTS?
        /// </summary>
        [XmlElement()]
        public bool HasPts
        {
            // Always returns false, so every track reads as having no PTS.
            get { return false; }
            set { }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// venmember definition
        /// </summary>
        public override object Clone()
        {
            // Returns null rather than an OtherTrack copy.
            return null;
        }

        #endregion
    }
}
