using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    public class Track : ICloneable, IComparable
    {
        /// <summary>
        /// Fields for track type, PID and PS stream id.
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
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// PID of stream
        /// </summary>
        [XmlElement()]
        public int PID
        {
            [DebuggerStepThrough]
            get { return pid; }
            [DebuggerStepThrough]
            set { pid = value; }
        }

        /// <summary>
        /// Stream Id of PS stream
        /// </summary>
        [XmlElement()]
        public byte StreamId
        {
            [DebuggerStepThrough]
            get { return stream; }
            [DebuggerStepThrough]
            set { stream = value; }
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

        public virtual object Clone()
        {
            // Virtual so subclasses return their own type; this base copies the fields.
            return MemberwiseClone();
        }

        #endregion

        #region IComparable Members

        public virtual int CompareTo(object obj)
        {
            // By PID; null sorts first.
            Track track = obj as Track;
            return track == null ? 1 : pid.CompareTo(track.pid);
        }

        #endregion
        


    }

    

}
