/*
 * Frame rate of a video; the values are MPEG-2's frame_rate_code codes.
 */
namespace TORBENIX.Basics
{
    public enum FramesPerSecond
    {
        Unknown = 0,
        Fps23_976 = 1,
        Fps24 = 2,
        Fps25 = 3,
        Fps29_97 = 4,
        Fps30 = 5,
        Fps50 = 6,
        Fps59_94 = 7,
        Fps60 = 8
    }
}
