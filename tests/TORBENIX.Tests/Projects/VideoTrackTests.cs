/*
 * Tests VideoTrack's own file round trip, its time and size arithmetic over cuts, and how the
 * final video and audio formats are chosen. Every track starts from Recording: 60 seconds from 1 s
 * to 61 s, with one cut from 10 s to 20 s covering bytes 100 to 300.
 */
using System.IO;
using TORBENIX.Basics;
using TORBENIX.Projects;
using Xunit;

namespace TORBENIX.Tests.Projects
{
    [Collection("Projects")]
    public class VideoTrackTests : ProjectsTestBase
    {
        [Fact]
        public void RecmlAndIdxmlReadBackWhatWasSaved()
        {
            VideoTrack track = Recording("a.ts", 0x100);
            track.TimestampsToPositions = new TimestampToPositionDictionary { { 90000, 0 }, { 180000, 188000 } };
            // Save writes a.recml beside a.ts; the timestamp positions set above go along with it
            // and come back from Load.
            track.Save();
            Assert.True(File.Exists(Path.Combine(Folder, "a.recml")));

            VideoTrack read = VideoTrack.Load(track.FilePath);
            Assert.Equal(Xml(track), Xml(read));
            Assert.Equal(PacketSize.M2TS, read.PacketSize);
            // The typed asserts show that the polymorphic audio and other track lists keep each
            // subclass and its own fields.
            Assert.Equal(Ac3AudioTrack.Ac3Mode.DD32, ((Ac3AudioTrack)read.AudioTracks[0]).Ac3ChannelMode);
            Assert.IsType<MpegAudioTrack>(read.AudioTracks[1]);
            Assert.Equal(Seconds(20), read.CutList[0].EndTime);
            Assert.Equal(150, ((TeletextTrack)read.OtherTracks[0]).SubtitlePage);
            Assert.Equal(188000, read.TimestampsToPositions[180000]);
            // A path with nothing saved for it loads as null.
            Assert.Null(VideoTrack.Load(Path.Combine(Folder, "none.ts")));
        }

        [Fact]
        public void NetTimesLeaveOutTheCutsBefore()
        {
            VideoTrack track = Recording("a.ts", 0x100);
            track.CutList.Add(new CutArea(Seconds(40), Seconds(45)));
            // With cuts at 10 to 20 s and 40 to 45 s: 5 s lies before both, and 15 s inside the
            // first cut maps to its start, 10 s. 30 s loses 10 s and becomes 20 s; 50 s loses 10 s
            // and 5 s and becomes 35 s.
            Assert.Equal(Seconds(5), track.CalcToNettoTimes(Seconds(5)));
            Assert.Equal(Seconds(10), track.CalcToNettoTimes(Seconds(15)));
            Assert.Equal(Seconds(20), track.CalcToNettoTimes(Seconds(30)));
            Assert.Equal(Seconds(35), track.CalcToNettoTimes(Seconds(50)));
        }

        [Fact]
        public void SizesCountEverySegmentLessTheCuts()
        {
            VideoTrack track = Recording("a.ts", 0x100);
            File.WriteAllBytes(Path.Combine(Folder, "1.ts"), new byte[1000]);
            File.WriteAllBytes(Path.Combine(Folder, "2.ts"), new byte[500]);
            // UpdateFileSize sums FileSegments only, so the 1000000 set by Recording drops to 0
            // while the list is empty.
            track.UpdateFileSize();
            Assert.Equal(0, track.Size);
            track.FileSegments.Add(Path.Combine(Folder, "1.ts"));
            track.FileSegments.Add(Path.Combine(Folder, "2.ts"));
            track.UpdateFileSize();
            Assert.Equal(1500, track.Size);
            // 1500 bytes less the 200 between the cut's byte positions 100 and 300 gives 1300.
            Assert.Equal(1300, track.CalculateTargetFileSizeForAllFiles());
        }

        [Fact]
        public void TheFinalFormatIsTheLastFormatAreaOrTheTracksOwn()
        {
            VideoTrack track = Recording("a.ts", 0x100);
            Assert.Equal(AspectRatio.Ar16x9, track.GetFinalVideoFormat().AR);
            track.FormatList.Add(new VideoFormatArea(AspectRatio.Ar4x3, FramesPerSecond.Fps25, null) { StartTime = Seconds(30), EndTime = Seconds(61) });
            // The 1:1 area is added last but ends earlier; the 4:3 area reaching 61 s wins, so
            // final means latest in time, not last added.
            track.FormatList.Add(new VideoFormatArea(AspectRatio.Ar1x1, FramesPerSecond.Fps25, null) { StartTime = Seconds(1), EndTime = Seconds(30) });
            Assert.Equal(AspectRatio.Ar4x3, track.GetFinalVideoFormat().AR);

            AudioTrack audio = track.AudioTracks[0];
            Assert.Equal(TrackType.Ac3Audio, audio.GetFinalAudioFormat(track).AudioType);
            // Without a FormatList the audio track's own type is reported; with one, the values
            // come from its area.
            audio.FormatList = new AudioFormatList { new AudioFormatArea(1, 192000, 48000) { AudioType = TrackType.MpegAudio, StartTime = Seconds(2) } };
            Assert.Equal(192000, audio.GetFinalAudioFormat(track).Bitrate);
        }
    }
}
