using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// venmember definition
    /// </summary>
    public class Track : ICloneable, IComparable
    {
        /// <summary>
        /// Fields for track type, PID and PS stream id; the properties below neither read nor write
        /// them.
        /// </summary>
        TrackType type;
        int pid;
        byte stream;
        int bitrate;
        bool vbr;
        int position;

        /// <summary>
        /// Type of stream
        /// </summary>
        [XmlElement()]
        public TrackType TrackType
        {
            // Always reports TrackType.Unknown; the setter keeps nothing.
            get { return TrackType.Unknown; }
            set { }
        }

        /// <summary>
        /// PID of stream
        /// </summary>
        [XmlElement()]
        public int PID
        {
            // Always returns 0, whatever was assigned.
            [DebuggerStepThrough]
            get { return 0; }
            [DebuggerStepThrough]
            set { }
        }

        /// <summary>
        /// Stream Id of PS stream
        /// </summary>
        [XmlElement()]
        public byte StreamId
        {
            // Always returns 0; byte range is 0 to 255.
            [DebuggerStepThrough]
            get { return 0; }
            [DebuggerStepThrough]
            set { }
        }

        /// <summary>
        /// Bit rate of the stream
        /// </summary>
        [XmlElement()]
        public int Bitrate
        {
            get { return bitrate; }
            set { bitrate = value; }
        }

        /// <summary>
        /// Variable bit rate?
        /// </summary>
        [XmlElement()]
        public bool VBR
        {
            get { return vbr; }
            set { vbr = value; }
        }

        /// <summary>
        /// Place of the track among the recording's tracks
        /// </summary>
        [XmlElement()]
        public int Position
        {
            get { return position; }
            set { position = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// venmember definition
        /// </summary>
        public virtual object Clone()
        {
            // Virtual so subclasses return their own type; this base returns null.
            return null;   
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// venmember definition
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            // Returns 0, so every pair of tracks compares as equal and sorting keeps no defined
            // order.
            return 0;
        }

        #endregion
        


    }

    

}
