/*
 * What a project comes to on its disc (the burn dialog's media info): its running time net of the
 * cuts, the video bitrate that fills the disc (DiskConfig) beside the audio, and the range of the
 * recordings' own video bitrates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DVR.Conversion;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskConfiguration;

namespace TORBENIX.Authoring
{
    public class MediaInfo
    {
        /// <summary>The kind of file the menu preview shows (PreviewMenu's title).</summary>
        public static string MPreviewMenuExtension = "MPG";

        /// <param name="globalVideoBitrate">The project's video bitrate (kbps); 0: the one that fills the disc.</param>
        /// <param name="bothMpeg2Coders">The audio is coded as well: each stream at the DVD rate, 448 kbps.</param>
        public MediaInfo(string projectName, int globalVideoBitrate, bool bothMpeg2Coders, DiskConfig config, Project project)
        {
            double seconds = 0, audio = 0;
            List<int> own = new List<int>();
            foreach (VideoTrack track in project.VideoTracks)
            {
                double net = Math.Max(0, track.Duration - track.CutList.Duration.TotalMilliseconds / 1000);
                int kbps = track.AudioTracks.Sum(stream => bothMpeg2Coders || stream.Bitrate <= 0 ? 448 : stream.Bitrate / 1000);
                seconds += net;
                audio += net * kbps;
                if (track.Duration > 0)
                    own.Add(Math.Max(0, (int)(track.Size * 8 / 1000 / track.Duration) - kbps));
            }
            EstimatedTime = new DateTime((long)(seconds * TimeSpan.TicksPerSecond));
            int fit = seconds > 0 ? (int)((config.CapacityMB * 8192.0 - audio) / seconds) : BitrateCalculator.MaxSupportedBitrate;
            OptimalBitrate = config.BestFitBitrateForFullDisk || globalVideoBitrate <= 0 ? fit : globalVideoBitrate;
            MinimumVideoBitrate = own.DefaultIfEmpty(0).Min();
            MaximumVideoBitrate = own.DefaultIfEmpty(0).Max();
        }

        /// <summary>The video bitrate (kbps) the disc is made with.</summary>
        public int OptimalBitrate { get; }

        /// <summary>The running time of the titles, counted from DateTime's zero.</summary>
        public DateTime EstimatedTime { get; }

        /// <summary>The lowest and highest video bitrates (kbps) of the recordings as they are.</summary>
        public int MinimumVideoBitrate { get; }

        public int MaximumVideoBitrate { get; }

        /// <summary>MB the video takes at the optimal bitrate.</summary>
        public int EstimatedSizeLeft => BitrateCalculator.CalcVideoSizeLeft(OptimalBitrate, EstimatedTime);
    }
}
