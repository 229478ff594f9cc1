/*
 * The video format part of a recording's metadata.
 */
namespace TORBENIX.Projects
{
    public partial class RecordingMetadata
    {
        /// <summary>
        /// The recording's picture size, aspect ratio and frame rate as text.
        /// </summary>
        public struct VideoFormatStruct
        {
            public string Resolution;
            public string AspectRatio;
            public string FramesPerSecond;
        }
    }
}
