/*
 * Video bitrates (kbps) and the sizes they come to on a DVD.
 */
using System;

namespace DVR.Conversion
{
    public static class BitrateCalculator
    {
        /// <summary>The highest video bitrate of DVD-Video.</summary>
        public static int MaxSupportedBitrate => 9800;

        /// <summary>
        /// MB of video at bitrate (coded at most at the supported maximum) over the running time
        /// estimatedTime (counted from DateTime's zero).
        /// </summary>
        public static int CalcVideoSizeLeft(int bitrate, DateTime estimatedTime)
        {
            return (int)(Math.Min(bitrate, MaxSupportedBitrate) * (estimatedTime.Ticks / (double)TimeSpan.TicksPerSecond) / 8192);
        }
    }
}
