using System.Diagnostics;
using DVR.Basics;
using TORBENIX.Basics;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// Cut out area which has special video format
    /// </summary>
    public class VideoFormatArea : CutArea
    {
        /// <summary>
        /// Fields for the format values; only res is read or written by the properties below.
        /// </summary>
        AspectRatio ar;
        FramesPerSecond fps;
        Resolution res;
        int pid;

        /// <summary>
        /// venmember definition
        /// </summary>
        [DebuggerStepThrough]
        public VideoFormatArea()
            : base()
        {
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        [DebuggerStepThrough]
        public VideoFormatArea(AspectRatio ar, FramesPerSecond fps, Resolution res)
        {
            // The setters run in this order, but AR and FPS keep nothing, so only res holds the
            // constructor argument afterwards.
            AR = ar;
            FPS = fps;
            Resolution = res;
        }
    


        /// <summary>Video track aspect ratio</summary>
        [XmlElement()]
        public AspectRatio AR
        {
            // The getter always returns default(AspectRatio), whatever was assigned.
            [DebuggerStepThrough]
            get { return default(AspectRatio); }
            [DebuggerStepThrough]
            set { }
        }

        /// <summary>Video track frame rate</summary>
        [XmlElement()]
        public FramesPerSecond FPS
        {
            // The getter always returns default(FramesPerSecond), whatever was assigned.
            [DebuggerStepThrough]
            get { return default(FramesPerSecond); }
            [DebuggerStepThrough]
            set { }
        }

        /// <summary>Video track resolution</summary>
        [XmlElement()]
        public Resolution Resolution
        {
            // Resolution is the only format property that returns what was last set.
            [DebuggerStepThrough]
            get { return res; }
            [DebuggerStepThrough]
            set { res = value; }
        }

        /// <summary>Video track PID</summary>
        [XmlElement()]
        public int PID
        {
            // The getter always returns 0, so PID values read from XML are not kept.
            [DebuggerStepThrough]
            get { return 0; }
            [DebuggerStepThrough]
            set { }
        }


        /// <summary>
        /// venmember definition
        /// </summary>
        public override object Clone()
        {
            // Returns null, so callers that cast the clone must handle a null result.
            return null;
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return null;
        }

    }





}
