/*
 * Covers the area lists used for cuts, video formats, uncut stretches and chapters, along with the
 * recording list's lookups. It tests change events, cloning, lookup by time, turning cuts into
 * stretches and chapters, and normalising areas. It also finds tracks and streams by name, file,
 * key or PID, using recordings from the base class's Recording helper.
 */
using System.Collections.Generic;
using TORBENIX.Basics;
using TORBENIX.Projects;
using Xunit;

namespace TORBENIX.Tests.Projects
{
    [Collection("Projects")]
    public class AreaListTests : ProjectsTestBase
    {
        [Fact]
        public void ChangesRaiseItemsChangedAndClonesAreDeep()
        {
            CutList list = new CutList();
            List<BaseArea> seen = new List<BaseArea>();
            // Each change passes the area involved, or null for removals and Clear.
            list.ItemsChanged += (s, e) => seen.Add(e.Value);
            CutArea first = new CutArea(Seconds(1), Seconds(2)), second = new CutArea(Seconds(3), Seconds(4));
            list.Add(first);
            list.Insert(0, second);
            list.RemoveAt(0);
            // The clone is taken when only first remains and raises no event, so the five events
            // come from Add, Insert, RemoveAt, Remove and Clear.
            CutList copy = (CutList)list.Clone();
            list.Remove(first);
            list.Clear();
            Assert.Equal(new BaseArea[] { first, second, null, null, null }, seen);
            Assert.NotSame(first, copy[0]);
            Assert.Equal(Seconds(2), copy[0].EndTime);
        }

        [Fact]
        public void FormatAreasAreFoundByTime()
        {
            VideoFormatList list = new VideoFormatList { new VideoFormatArea { StartTime = Seconds(0), EndTime = Seconds(10) }, new VideoFormatArea { StartTime = Seconds(10), EndTime = Seconds(20) } };
            // Start times count as inside and end times as outside: 10 s belongs to the second
            // area, and 20 s belongs to none.
            Assert.Same(list[0], list.GetVideoFormatArea(Seconds(5)));
            Assert.Same(list[1], list.GetVideoFormatArea(Seconds(10)));
            Assert.Null(list.GetVideoFormatArea(Seconds(20)));
        }

        [Fact]
        public void UncutStretchesRunFromEachCutToTheNextOrTheEnd()
        {
            VideoTrack track = Recording("a.ts", 0x100);
            // A track made from just a file name, never parsed, gives no stretches.
            Assert.Empty(NeutralAreaList.GetReversedCutList(new VideoTrack("b.ts")));
            track.CutList.Insert(0, new CutArea(Seconds(40), Seconds(50)) { Start = 400, End = 500 });
            NeutralAreaList stretches = NeutralAreaList.GetReversedCutList(track);
            // Around the cut from 40 s to 50 s, the stretches run from 20 s to 40 s and from 50 s
            // to 61 s.
            Assert.Equal(new[] { Seconds(20), Seconds(40), Seconds(50), Seconds(61) }, new[] { stretches[0].StartTime, stretches[0].EndTime, stretches[1].StartTime, stretches[1].EndTime });
            Assert.Equal(1000000, stretches[1].End);

            CutList reversed = CutList.GetReversedCutList(track);
            // The reversed cut list covers the same stretches: (40 − 20) + (61 − 50) = 31 s.
            Assert.Equal(Seconds(31), reversed.Duration);
            ChapterList chapters = ChapterList.GetChapterList(stretches);
            // Each chapter starts at a stretch's start, here the cut's end position, 500.
            Assert.Equal(500, chapters[1].Start);
            // The chapter has no name, so two spaces separate its number and time.
            Assert.Equal("2  00:00:50.000", chapters[1].ToString("%numId% %name% %pos%"));
        }

        [Fact]
        public void EmptyAreasGoAndReversedEndsAreSwapped()
        {
            CutArea reversed = new CutArea(Seconds(9), Seconds(3)) { Start = 90, End = 30 };
            // Normalize swaps both the positions (90 and 30) and the times (9 s and 3 s).
            reversed.Normalize();
            Assert.Equal(new object[] { 30L, 90L, Seconds(3), Seconds(9) }, new object[] { reversed.Start, reversed.End, reversed.StartTime, reversed.EndTime });
            CutList list = new CutList { reversed, new CutArea(Seconds(5), Seconds(5)) };
            // The area from 5 s to 5 s has zero length and is removed.
            list.RemoveEmptyAreas();
            Assert.Same(reversed, Assert.Single(list));
        }

        [Fact]
        public void LookupsFindByNameFileKeyAndPidOrGiveMinusOne()
        {
            VideoTrack a = Recording("a.ts", 0x100), b = Recording("b.ts", 0x200);
            b.Key = "k";
            VideoTrackList list = new VideoTrackList { a, b };
            // Name, file name, key and reference all find b at index 1, and every miss gives −1.
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { list.IndexByName("b.ts"), list.IndexByFilename("b.ts"), list.IndexByKey("k"), list.IndexOf(b) });
            Assert.Equal(new[] { -1, -1, -1, -1 }, new[] { list.IndexByName("c"), list.IndexByFilename("c"), list.IndexByKey("x"), list.IndexOf(new VideoTrack()) });
            Assert.Same(b, list["b.ts"]);
            Assert.Null(list["c"]);
            Assert.False(list.Contains("c"));
            // Reading by an unknown name gives null, but assigning through the name indexer
            // throws.
            Assert.Throws<System.MemberAccessException>(() => list["c"] = a);
            // Streams are found by PID: 0x201 is b's second audio track, and a PID that belongs to
            // a is not found in b.
            Assert.Same(b.AudioTracks[1], b.AudioTracks.Get(0x201));
            Assert.Null(b.AudioTracks.Get(0x101));
            Assert.True(b.OtherTracks.Contains(0x202));
            Assert.Null(b.OtherTracks.Get(0x102));
            // Cloning the other-track list copies each track and keeps fields such as the language
            // code.
            OtherTrackList others = (OtherTrackList)b.OtherTracks.Clone();
            Assert.Equal("deu", ((TeletextTrack)others[0]).LanguageCode);
            Assert.NotSame(b.OtherTracks[0], others[0]);
        }
    }
}
