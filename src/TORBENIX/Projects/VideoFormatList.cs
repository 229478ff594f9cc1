using System.Xml.Schema;
using System.Timers;

using DVR.Basics;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
  /// <summary>
  /// A list of VideoFormatArea ranges, looked up by position in the recording.
  /// </summary>
  public class VideoFormatList : BaseAreaList<VideoFormatArea, VideoFormatList>
  {
    /// <summary>
    /// Returns the VideoFormatArea to the given position.
    /// </summary>
    /// <param name="timestamp">The timestamp position to search.</param>
    /// <returns></returns>
    public VideoFormatArea GetVideoFormatArea(Timestamp timestamp)
    {
      return FindArea(timestamp);
    }
  }
}
