/*
 * Exercises TSreader over recordings made with TsWriter. The tests cover reading forward and
 * backward, the fields of parsed packets, the track list from PAT and PMT, 192-byte M2TS packets,
 * a recording split over two files, junk around the packets, the PID filter, and a file with no
 * sync byte. The last two tests check what VideoTrack.ParseProperties stores and how
 * TimestampHelper finds PTS and PCR wraparounds by file position and corrects timestamps around
 * them. As the indices in the tests show, a TsWriter.Recording has two packets ahead of the frames
 * and then six packets per frame, starting with that frame's video PES.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.TS;
using Xunit;

namespace TORBENIX.Tests.TS
{
    public class TSreaderTests : IDisposable
    {
        /// <summary>
        /// Each test gets its own folder, which Dispose deletes along with its files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public TSreaderTests() { Directory.CreateDirectory(folder); }

        public void Dispose() => Directory.Delete(folder, true);

        string Save(string name, byte[] data)
        {
            string file = Path.Combine(folder, name);
            File.WriteAllBytes(file, data);
            return file;
        }

        /// <summary>
        /// Reads until the reader returns null, either forward from the current position or
        /// backward when back is set.
        /// </summary>
        static List<byte[]> ReadAll(TSreader reader, bool back = false)
        {
            List<byte[]> packets = new List<byte[]>();
            for (TransportPacket tp; (tp = back ? reader.ReadPrevTP() : reader.ReadNextTP()) != null; )
                packets.Add(tp.TsPacketArray);
            return packets;
        }

        [Fact]
        public void AMadeRecordingIsReadPacketByPacketWithItsFields()
        {
            // Ten frames, starting at PTS 90000 and 3600 ticks apart.
            TsWriter ts = TsWriter.Recording(90000, 10);
            TSreader reader = new TSreader(new VideoTrack(Save("a.ts", ts.ToArray())));
            List<int> progress = new List<int>();
            reader.Progress += (s, p) => progress.Add(p);
            List<TransportPacket> read = new List<TransportPacket>();
            for (TransportPacket tp; (tp = reader.ReadNextTP()) != null; )
                read.Add(tp);
            reader.Close();

            Assert.Equal(ts.Packets, read.Select(tp => tp.TsPacketArray));
            // Frame 3's video starts at index 2 + 6 × 3 = 20 and is followed by its other two
            // video packets.
            TransportPacket video = read[2 + 6 * 3], next = read[3 + 6 * 3], last = read[4 + 6 * 3];
            Assert.Equal(0x200, video.PID);
            Assert.True(video.PayloadUnitStartIndicator && video.PCR_Flag && video.HasPES);
            Assert.Equal(AdaptationField.Adaptation_field_payload, video.AdaptationFieldControl);
            // PCR runs 9000 ticks behind PTS: 90000 + 10800 − 9000.
            Assert.Equal(90000 + 3 * 3600 - 9000, video.PCR.Ticks);
            // The adaptation field carrying the PCR pushes the payload to offset 12: 4 header
            // bytes plus 8 adaptation field bytes.
            Assert.Equal(12, video.PayloadOffset);
            Assert.Equal(0xE0, video.Pes.StreamId);
            Assert.Equal(90000 + 3 * 3600, video.Pes.PTS.Ticks);
            // There are three video packets per frame, so frame 3 starts at counter 9 and its next
            // packet has 10.
            Assert.Equal(9, video.ContinuityCounter);
            Assert.False(next.PayloadUnitStartIndicator || next.HasPES || next.PCR_Flag);
            Assert.Equal(AdaptationField.payload_only, next.AdaptationFieldControl);
            Assert.Equal(4, next.PayloadOffset);
            Assert.Equal(10, next.ContinuityCounter);
            // The last video packet is padded: 4 header bytes plus 50 bytes of adaptation field.
            Assert.Equal(188 - 54, last.PayloadOffset);
            // Progress reports are strictly rising percentages between 0 and 100, each reported at
            // most once, ending at 100.
            Assert.Equal(Enumerable.Range(0, 101).Where(p => progress.Contains(p)), progress);
            Assert.Equal(100, progress.Last());
        }

        [Fact]
        public void ThePmtGivesTheTracksByTypeAndDescriptorWithLanguagesAndStreamIds()
        {
            TSreader reader = new TSreader(new VideoTrack(Save("a.ts", TsWriter.Recording(90000, 10).ToArray())));
            TrackDictionary tracks = reader.GetCurrentTracks();
            // Getting the tracks does not move the reader.
            Assert.Equal(0, reader.Position);
            Assert.True(reader.HasPAT && reader.HasPMT);
            Assert.Equal(0x100, reader.PmtInfo.PID);
            Assert.Equal(1, reader.PmtInfo.Program_Number);
            Assert.Equal(0x200, reader.PcrPID);
            // PIDs 0 and 0x100 hold the PAT and PMT; 0x201 to 0x203 are AC-3, MPEG audio and
            // teletext.
            Assert.Equal(new long[] { 0, 0x100, 0x200, 0x201, 0x202, 0x203 }, tracks.Keys.OrderBy(pid => pid));
            Assert.Equal(new[] { TrackType.PAT, TrackType.PMT, TrackType.MpegVideo }, new long[] { 0, 0x100, 0x200 }.Select(pid => tracks[pid].TrackType).ToArray());
            Ac3AudioTrack ac3 = Assert.IsType<Ac3AudioTrack>(tracks[0x201]);
            Assert.Equal("deu", ac3.LanguageCode);
            Assert.False(ac3.EAC3);
            MpegAudioTrack mpeg = Assert.IsType<MpegAudioTrack>(tracks[0x202]);
            Assert.Equal(TrackType.MpegAudio, mpeg.TrackType);
            Assert.Equal("eng", mpeg.LanguageCode);
            Assert.Equal("deu", Assert.IsType<TeletextTrack>(tracks[0x203]).LanguageCode);

            ReadAll(reader);
            tracks = reader.GetCurrentTracks();
            // After the whole file has been read, the tracks carry PES stream ids: 0xE0 for video,
            // 0xC0 for MPEG audio, and 0xBD for both AC-3 and teletext.
            Assert.Equal(new byte[] { 0xE0, 0xBD, 0xC0, 0xBD }, new long[] { 0x200, 0x201, 0x202, 0x203 }.Select(pid => tracks[pid].StreamId));
            reader.Close();
        }

        [Fact]
        public void M2tsAndARecordingSplitOverTwoFilesGiveTheSamePackets()
        {
            TsWriter ts = TsWriter.Recording(90000, 10);
            // ToArray(true) writes 192-byte packets; the reader must return them as the same
            // 188-byte packets.
            TSreader reader = new TSreader(new VideoTrack(Save("a.m2ts", ts.ToArray(true))));
            Assert.True(reader.M2TS_Mode);
            Assert.Equal(192, reader.TsPaketSize);
            Assert.Equal(ts.Packets, ReadAll(reader));
            reader.Close();

            byte[] data = ts.ToArray();
            // 1000 is not a multiple of 188, so one packet is split across the two files.
            VideoTrack split = new VideoTrack(Save("b.ts", data.Take(1000).ToArray()));
            // The first segment is the track's own file, and the second continues it.
            split.FileSegments.Add(split.FilePath);
            split.FileSegments.Add(Save("b.ts.001", data.Skip(1000).ToArray()));
            reader = new TSreader(split);
            Assert.False(reader.M2TS_Mode);
            // FileSize spans both segments.
            Assert.Equal(data.Length, reader.FileSize);
            Assert.Equal(ts.Packets, ReadAll(reader));
            reader.Close();
        }

        [Fact]
        public void SeekingReadsForwardAndBackOverAHeaderJunkAndAPartPacket()
        {
            TsWriter ts = TsWriter.Recording(90000, 10);
            byte[] header = Enumerable.Repeat((byte)0x11, 100).ToArray(), junk = Enumerable.Repeat((byte)0x22, 30).ToArray();
            // 100 bytes come before the first packet, 30 bytes of junk follow packet 10, and a
            // 50-byte tail shorter than a packet ends the file.
            byte[] data = header.Concat(ts.Packets.Take(11).SelectMany(p => p)).Concat(junk).Concat(ts.Packets.Skip(11).SelectMany(p => p)).Concat(new byte[50]).ToArray();
            TSreader reader = new TSreader(new VideoTrack(Save("a.ts", data)));
            // The first sync byte is found past the header, and GetFileHeader returns that header.
            Assert.Equal(100, reader.FirstSyncByte);
            Assert.Equal(header, reader.GetFileHeader());

            reader.Position = 100 + 5 * 188;
            Assert.Equal(ts.Packets[5], reader.ReadNextTP().TsPacketArray);
            // After packet 5 is read forward, reading back returns it again and leaves the
            // position at its start; the next step back gives packet 4.
            Assert.Equal(ts.Packets[5], reader.ReadPrevTP().TsPacketArray);
            Assert.Equal(ts.Packets[4], reader.ReadPrevTP().TsPacketArray);
            Assert.Equal(100 + 4 * 188, reader.Position);

            reader.Position = reader.FileSize;
            // Reading backwards from the end skips the short tail and the junk and gives every
            // packet in reverse.
            Assert.Equal(Enumerable.Reverse(ts.Packets), ReadAll(reader, true));
            Assert.Null(reader.ReadPrevTP());
            // Having read back to the first packet, reading forward starts there again and gives
            // all packets.
            Assert.Equal(ts.Packets, ReadAll(reader));
            reader.Close();
        }

        [Fact]
        public void ThePidFilterLetsOnlyItsPidsPassBothWays()
        {
            TsWriter ts = TsWriter.Recording(90000, 10);
            TSreader reader = new TSreader(new VideoTrack(Save("a.ts", ts.ToArray())));
            reader.PIDfilter.Add(0x202);
            // The 13-bit PID is the low 5 bits of byte 1 followed by byte 2; 0x02 and 0x02 give
            // 0x202, the MPEG audio PID, which has one packet per frame.
            List<byte[]> expected = ts.Packets.Where(p => p[2] == 0x02 && (p[1] & 0x1F) == 0x02).ToList();
            Assert.Equal(10, expected.Count);
            Assert.Equal(expected, ReadAll(reader));
            Assert.Equal(Enumerable.Reverse(expected), ReadAll(reader, true));
            reader.Close();
        }

        [Fact]
        public void AFileWithoutSyncBytesThrowsNamingItAndIsNotScanned()
        {
            string file = Save("noise.ts", new byte[1000]);
            // The constructor throws with the file path in the message.
            TsReaderNoSyncByteException e = Assert.Throws<TsReaderNoSyncByteException>(() => new TSreader(new VideoTrack(file)));
            Assert.Contains(file, e.Message);
            VideoTrack track = new VideoTrack(file);
            track.ParseProperties();
            // ParseProperties does not throw on such a file; the track stays unscanned and is not
            // marked as missing.
            Assert.False(track.Scanned || track.IsSourceMissing);
        }

        [Fact]
        public void ParsePropertiesFillsTheTrackFromTheStream()
        {
            TsWriter ts = TsWriter.Recording(90000, 25);
            VideoTrack track = new VideoTrack(Save("a.m2ts", ts.ToArray(true)));
            track.ParseProperties();
            Assert.True(track.Scanned);
            Assert.Equal(new[] { track.FilePath }, track.FileSegments.Cast<string>());
            Assert.Equal(PacketSize.M2TS, track.PacketSize);
            // Size is the file size, at 192 bytes per packet.
            Assert.Equal(ts.Packets.Count * 192, track.Size);
            Assert.Equal(new long[] { 0x100, 1, 0x200, 0x200 }, new[] { track.PmtPID, track.PmtProgramNr, track.PcrPID, track.PID });
            Assert.True(track.HasPAT);
            Assert.Equal(TrackType.MpegVideo, track.TrackType);
            Assert.Equal(0xE0, track.StreamId);
            Assert.Equal(new[] { "Ac3Audio deu 189", "MpegAudio eng 192" }, track.AudioTracks.Select(a => a.TrackType + " " + a.LanguageCode + " " + a.StreamId));
            Assert.Equal("deu", Assert.IsType<TeletextTrack>(Assert.Single(track.OtherTracks)).LanguageCode);
            // First and last PTS are 24 frames × 3600 apart, and each PCR is 9000 below its PTS.
            Assert.Equal(new long[] { 90000, 90000 + 24 * 3600, 81000, 81000 + 24 * 3600 }, new[] { track.FirstPts, track.LastPts, track.FirstPcr, track.LastPcr }.Select(t => t.Ticks));
            // Duration in seconds is the PTS span: 24 × 3600 / 90000 = 0.96.
            Assert.Equal(0.96, track.Duration, 6);
        }

        [Fact]
        public void WraparoundsOfPtsAndPcrAreFoundAndCorrectedByPosition()
        {
            // Starts 20 frames below the wrap, so frame 20's PTS wraps to 0.
            long first = TsWriter.Wrap - 20 * 3600;
            VideoTrack track = new VideoTrack(Save("a.ts", TsWriter.Recording(first, 40).ToArray()));
            track.ParseProperties();
            // With 40 frames, the last PTS is 39 × 3600 − 20 × 3600 = 19 × 3600 after the wrap.
            // The duration still counts the full span, 39 × 3600 / 90000 = 1.56 s.
            Assert.Equal(new long[] { first, 19 * 3600, first - 9000, 19 * 3600 - 9000 }, new[] { track.FirstPts, track.LastPts, track.FirstPcr, track.LastPcr }.Select(t => t.Ticks));
            Assert.Equal(1.56, track.Duration, 6);

            TSreader reader = new TSreader(track);
            TimestampHelper helper = reader.TimestampHelper;
            // PTS wraps at frame 20's video packet, 2 + 6 × 20 packets in. PCR, 9000 lower, wraps
            // at frame 23: frame 22 gives 22 × 3600 − 9000 = 70200, still below 20 × 3600 = 72000,
            // while frame 23 gives 73800.
            long ptsWrap = 188 * (2 + 6 * 20), pcrWrap = 188 * (2 + 6 * 23);
            Assert.Equal(ptsWrap, helper.GetNextWraparoundPos(0));
            Assert.Equal(pcrWrap, helper.GetNextWraparoundPos(ptsWrap));
            // No wrap remains after pcrWrap, so the next position is the file size. Looking back
            // from ptsWrap finds none and gives 0.
            Assert.Equal(reader.FileSize, helper.GetNextWraparoundPos(pcrWrap));
            Assert.Equal(pcrWrap, helper.GetPrevWraparoundPos(reader.FileSize));
            Assert.Equal(0, helper.GetPrevWraparoundPos(ptsWrap));
            Assert.Equal(first, helper.GetCorrectedPts(new Timestamp(first), 0).Ticks);
            // Past the wrap position, a small PTS gets the wrap period added.
            Assert.Equal(TsWriter.Wrap + 3600, helper.GetCorrectedPts(new Timestamp(3600), ptsWrap + 6 * 188).Ticks);
            // A value near the top just after the wrap position is left unchanged. A small value
            // just before the position is still shifted, so the correction depends on the value as
            // well as on the side of the position.
            Assert.Equal(TsWriter.Wrap - 3600, helper.GetCorrectedPts(new Timestamp(TsWriter.Wrap - 3600), ptsWrap + 188).Ticks);
            Assert.Equal(TsWriter.Wrap, helper.GetCorrectedPts(new Timestamp(0), ptsWrap - 188).Ticks);

            reader.Position = pcrWrap;
            TransportPacket tp = reader.ReadNextTP();
            // Frame 23's PCR in the stream is 23 × 3600 − 9000 − 72000 = 1800; the reader's
            // corrected PCR adds the wrap period.
            Assert.Equal(1800, tp.PcrNoCorrection.Ticks);
            Assert.Equal(TsWriter.Wrap + 1800, tp.PCR.Ticks);
            Assert.Equal(TsWriter.Wrap + 1800, helper.GetCorrectedPcr(tp.PcrNoCorrection, pcrWrap).Ticks);
            // Before the PCR wrap position, a large value is left unchanged.
            Assert.Equal(TsWriter.Wrap - 1800, helper.GetCorrectedPcr(new Timestamp(TsWriter.Wrap - 1800), pcrWrap - 6 * 188).Ticks);
            reader.Close();
        }
    }
}
