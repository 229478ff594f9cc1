using System;
using System.IO;
using System.Xml.Serialization;
using TORBENIX.Basics;
using TORBENIX.Projects;
using Xunit;

namespace TORBENIX.Tests.Projects
{
    /// <summary>Tests touching the project model's static state (ProjectManager, Globals, UndoController, Context) run one at a time.</summary>
    [CollectionDefinition("Projects")]
    public class ProjectsCollection { }

    /// <summary>A unique project name and a scratch folder for recordings, removed afterwards.</summary>
    public abstract class ProjectsTestBase : IDisposable
    {
        protected readonly string Name = "Test " + Guid.NewGuid().ToString("N");
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        protected ProjectsTestBase() { Directory.CreateDirectory(Folder); }

        public virtual void Dispose()
        {
            ProjectManager.Close();
            foreach (string dir in new[] { Folder, Path.Combine(DVR.Basics.Paths.ProjectRoot, Name), Path.Combine(DVR.Basics.Paths.ProjectRoot, Name + " 2") })
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
        }

        /// <summary>A recording with a cut, a chapter, AC-3 and MPEG audio and teletext.</summary>
        protected VideoTrack Recording(string file, int pid)
        {
            VideoTrack track = new VideoTrack(Path.Combine(Folder, file)) { Name = file, PacketSize = PacketSize.M2TS, FPS = FramesPerSecond.Fps25, AR = AspectRatio.Ar16x9,
                Resolution = new Resolution(720, 576), FirstPts = Seconds(1), LastPts = Seconds(61), Size = 1000000, Duration = 60 };
            track.CutList.Add(new CutArea(Seconds(10), Seconds(20)) { Start = 100, End = 300 });
            track.ChapterList.Add(new Chapter(50, Seconds(5)) { Name = "Start" });
            track.AudioTracks.Add(new Ac3AudioTrack { PID = pid, TrackType = TrackType.Ac3Audio, LanguageCode = "deu", Ac3ChannelMode = Ac3AudioTrack.Ac3Mode.DD32, Bitrate = 448000 });
            track.AudioTracks.Add(new MpegAudioTrack { PID = pid + 1, TrackType = TrackType.MpegAudio, LanguageCode = "eng", AacType = MpegAudioTrack.AacTypes._None, Layer = 2 });
            track.OtherTracks.Add(new TeletextTrack { PID = pid + 2, TrackType = TrackType.Teletext, LanguageCode = "deu", SubtitlePage = 150 });
            return track;
        }

        protected static Timestamp Seconds(double seconds) => Timestamp.FromMilliseconds(seconds * 1000);

        /// <summary>The XML XmlSerializer writes for a track: equal text, equal tracks.</summary>
        protected static string Xml(VideoTrack track)
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(VideoTrack)).Serialize(writer, track);
            return writer.ToString();
        }
    }
}
