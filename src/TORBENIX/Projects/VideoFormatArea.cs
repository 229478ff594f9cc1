/*
 * A cut area marking where the video changes to another aspect ratio, frame rate and resolution,
 * with the PID of the video track. Clone rebuilds it from these values and then copies the
 * inherited area part, and ToString describes the change.
 */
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
        /// Fields for the format values.
        /// </summary>
        AspectRatio ar;
        FramesPerSecond fps;
        Resolution res;
        int pid;

        [DebuggerStepThrough]
        public VideoFormatArea()
            : base()
        {
        }

        /// <summary>
        /// PID is not taken here; callers set it afterwards, as Clone does with an initializer.
        /// </summary>
        [DebuggerStepThrough]
        public VideoFormatArea(AspectRatio ar, FramesPerSecond fps, Resolution res)
        {
            AR = ar;
            FPS = fps;
            Resolution = res;
        }
    


        /// <summary>Video track aspect ratio</summary>
        [XmlElement()]
        public AspectRatio AR
        {
            [DebuggerStepThrough]
            get { return ar; }
            [DebuggerStepThrough]
            set { ar = value; }
        }

        /// <summary>Video track frame rate</summary>
        [XmlElement()]
        public FramesPerSecond FPS
        {
            [DebuggerStepThrough]
            get { return fps; }
            [DebuggerStepThrough]
            set { fps = value; }
        }

        /// <summary>Video track resolution</summary>
        [XmlElement()]
        public Resolution Resolution
        {
            [DebuggerStepThrough]
            get { return res; }
            [DebuggerStepThrough]
            set { res = value; }
        }

        /// <summary>Video track PID</summary>
        [XmlElement()]
        public int PID
        {
            [DebuggerStepThrough]
            get { return pid; }
            [DebuggerStepThrough]
            set { pid = value; }
        }


        public override object Clone()
        {
            // The format values pass through the constructor and PID through the initializer;
            // CopyTo is then applied to the new area, as in ErrorArea.Clone, before its own fields
            // are set.
            VideoFormatArea area = new VideoFormatArea(ar, fps, res) { PID = pid };
            CopyTo(area);
            return area;
        }

        /// <returns></returns>
        public override string ToString()
        {
            // A null resolution, aspect ratio or frame rate leaves an empty gap between the
            // spaces.
            return "Change to " + res + " " + ar + " " + fps + " Video Format";
        }

    }





}
