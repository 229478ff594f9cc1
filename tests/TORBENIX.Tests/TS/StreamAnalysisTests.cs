/*
 * Builds single audio frames and MPEG-2 sequence headers bit by bit and checks what the stream
 * analysers read from them: AC-3 and E-AC-3 sample rate, channel mode, LFE and bitrate, and MPEG-2
 * size, aspect ratio and frame rate. BitStreamer's own bit order is also checked. The last test
 * puts these elementary streams behind a PAT and PMT and checks what VideoTrack.ParseProperties
 * reports for each track.
 */
using System;
using System.IO;
using System.Linq;
using DVR.Basics;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.TS;
using Xunit;

namespace TORBENIX.Tests.TS
{
    public class StreamAnalysisTests
    {
        /// <summary>An AC-3 syncframe (A/52 5.3): syncword, crc1, fscod and frmsizecod, bsid 8, then the mode bits; length bytes.</summary>
        static byte[] Ac3(string rateAndSize, string mode, int length)
        {
            // The frame is zero-filled to its full length; only the header bits are written at its
            // start.
            byte[] frame = new byte[length];
            // After the rate field come bsid 8 and bsmod 0, then the given mode bits.
            TsWriter.Bits("0000101101110111 0000000000000000" + rateAndSize + "01000 000" + mode).CopyTo(frame, 0);
            return frame;
        }

        /// <summary>48 kHz, frmsizecod 30 (448 kbit/s), 3/2 with cmixlev and surmixlev, LFE on.</summary>
        static readonly byte[] Ac3Frame = Ac3("00 011110", "111 00 00 1", 1792);

        /// <summary>E-AC-3 (A/52 E.2.2): strmtyp 0, frmsiz 383 (768 bytes), 48 kHz, 6 blocks, 2/0, LFE off, bsid 16.</summary>
        static readonly byte[] Eac3Frame = TsWriter.Bits("0000101101110111 00 000 00101111111 00 11 010 0 10000 00000").Concat(new byte[761]).ToArray();

        /// <summary>A sequence header (ISO/IEC 13818-2 6.2.2.1): size, aspect ratio code 3 (16:9), frame rate code 3 (25), then a sequence extension.</summary>
        static byte[] SequenceHeader(int width, int height, bool progressive) =>
            new byte[] { 0, 0, 1, 0xB3 }.Concat(TsWriter.Bits(Convert.ToString(width, 2).PadLeft(12, '0') + Convert.ToString(height, 2).PadLeft(12, '0')
                + "0011 0011 000000000000000001 1 0000000001 0 0 0"))
            .Concat(new byte[] { 0, 0, 1, 0xB5 }).Concat(TsWriter.Bits("0001 01001000" + (progressive ? "1" : "0") + "01 00 00 000000000000 1 00000000 0 00 00000")).ToArray();

        /// <summary>MPEG-1 layer II, 256 kbit/s, 48 kHz, no CRC, joint stereo.</summary>
        static readonly byte[] MpegAudioFrame = { 0xFF, 0xFD, 0xC4, 0x44, 0, 0, 0, 0 };

        /// <summary>
        /// A 14-byte private stream 1 PES header: nine fixed bytes and a 5-byte PTS, so AC-3 data
        /// starts at offset 14.
        /// </summary>
        static readonly byte[] PesHeader = { 0, 0, 1, 0xBD, 0, 0, 0x80, 0x80, 5, 0x21, 0, 1, 0, 1 };

        /// <summary>
        /// Joins the parts into one BinaryList, the form the analysers take.
        /// </summary>
        static BinaryList List(params byte[][] parts)
        {
            BinaryList list = new BinaryList();
            foreach (byte[] part in parts)
                list.AddRange(part);
            return list;
        }

        /// <summary>
        /// Wraps the payload in a PES with PTS 90000 and returns only the first transport packet,
        /// which holds the frame header.
        /// </summary>
        static TransportPacket Packet(int pid, byte streamId, byte[] payload)
        {
            TsWriter ts = new TsWriter();
            ts.Pes(pid, streamId, 90000, payload);
            return new TransportPacket(ts.Packets[0], null, null);
        }

        [Fact]
        public void Ac3FramesGiveTheirRateModeLfeBitrateAndLength()
        {
            AC3Info info = new AC3Info(List(PesHeader, Ac3Frame));
            Assert.True(info.IsAC3);
            // The syncword is found just after the 14-byte PES header.
            Assert.Equal(new[] { 14, 0 }, new[] { info.GetOffset(), info.GetOffsetRelativ() });
            Assert.Equal(48000, AC3Info.GetAC3SamplerateFormated(info.GetAC3Samplerate));
            Assert.Equal("3/2", AC3Info.GetAC3ModeFormated(info.GetAC3Mode));
            Assert.Equal(LF_Mode._1, info.GetLfMode);
            Assert.Equal(448, info.GetBitrate);
            // 1536 samples at 48 kHz last 32 ms, and 448 000 bit/s × 0.032 s / 8 = 1792 bytes.
            Assert.Equal(1792, AC3Info.GetFrameLength(48000, 448000));
            Assert.Equal(448, AC3Info.GetBitrateFormated(30));

            // 44.1 kHz with the odd frmsizecod 29 (384 kbit/s) has a word more; 2/0 carries dsurmod before lfeon.
            AC3Info cd = new AC3Info(List(Ac3("01 011101", "010 10 0", 1672)));
            Assert.Equal(new short[] { AC3_Samplerate._44_1kHz, AC3_Mode._2_0, LF_Mode._0 }, new[] { cd.GetAC3Samplerate, cd.GetAC3Mode, cd.GetLfMode });
            Assert.Equal(384, cd.GetBitrate);
            // At 44.1 kHz the size is not a whole number, 384 000 × 1536 / 44 100 / 8 ≈ 1671.8.
            // frmsizecod 29 gives 1672 bytes, one word more than 28.
            Assert.Equal(1672, AC3Info.GetFrameLength2(44100, 29));

            // bsid 16 marks E-AC-3, which AC3Info does not accept.
            Assert.False(new AC3Info(List(Eac3Frame)).IsAC3);
            // Five frames of 32 ms each are 5 × 2880 ticks of the 90 kHz clock.
            Assert.Equal(5 * 2880, AC3Info.GetLengthOfTrack(List(PesHeader, Ac3Frame, Ac3Frame, Ac3Frame, Ac3Frame, Ac3Frame)).Ticks);
        }

        [Fact]
        public void Eac3FramesGiveTheirRateModeLfeAndBitrate()
        {
            EAC3Info info = new EAC3Info(Packet(0x201, 0xBD, Eac3Frame));
            Assert.True(info.IsEAC3);
            Assert.Equal(14, info.GetOffsetRelativ());
            Assert.Equal(48000, EAC3Info.GetEAC3SamplerateFormated(info.GetEAC3Samplerate));
            Assert.Equal("2/0", EAC3Info.GetEAC3ModeFormated(info.GetEAC3Mode));
            Assert.Equal(LF_Mode._0, info.GetLfMode);
            // 768 bytes per 6 × 256 samples, which is 32 ms at 48 kHz, gives 6144 bits per 32 ms,
            // that is 192 kbit/s.
            Assert.Equal(192, info.GetBitrate);
            // An AC-3 header with bsid 8 is not taken as E-AC-3.
            Assert.False(new EAC3Info(Packet(0x201, 0xBD, Ac3Frame.Take(100).ToArray())).IsEAC3);
        }

        [Fact]
        public void ASequenceHeaderGivesSizeAspectRatioAndFrameRate()
        {
            // Eight bytes of another start code come first, so the sequence header is found at
            // offset 8.
            Mpeg2VideoInfo info = new Mpeg2VideoInfo(List(new byte[] { 0, 0, 1, 0xB8, 0, 0, 0, 0 }, SequenceHeader(1920, 1080, true)));
            Assert.True(info.IsMpeg2Video);
            Assert.Equal(new[] { 1920, 1080, 8 }, new[] { info.Width, info.Height, info.GetOffset() });
            Assert.True(info.Progressive);
            // Code 3 means 16:9 for the aspect ratio and 25 frames per second for the frame rate.
            Assert.Equal(new[] { 3, 3, 25 }, new[] { info.GetAspectRatio(), info.GetFrameRate(), info.GetFrameRateFormated() });
            Assert.Equal(16f / 9, info.GetAspectRatioFormated());
            Assert.False(new Mpeg2VideoInfo(List(Ac3Frame)).IsMpeg2Video);
        }

        [Fact]
        public void BitStreamerReadsBackWhatItWroteMsbFirst()
        {
            byte[] data = new byte[4];
            BitStreamer bits = new BitStreamer(data);
            // Bits are written most significant first. 101, then 0, then seventeen 1s fill 1010
            // 1111 1111 1111 1111 1000, which is AF FF F8.
            bits.WriteBits(5, 3);
            bits.WriteBit(0);
            bits.WriteBits(0x1FFFF, 17);
            Assert.Equal(new byte[] { 0xAF, 0xFF, 0xF8, 0 }, data);
            // Length is the whole buffer in bits, 4 × 8, not the 21 bits written.
            Assert.Equal(32, bits.Length);
            bits.Position = 0;
            Assert.Equal(new long[] { 5, 0, 0x1FFFF, 0 }, new[] { bits.ReadBits(3), bits.ReadBit(), bits.ReadBits(17), bits.ReadBits(11) });
            // The indexer works on single bits in the same order: clearing bit 0 turns AF into 2F,
            // and bit 2 is the last 1 of 101.
            bits[0] = 0;
            Assert.Equal(0x2F, data[0]);
            Assert.Equal(1, bits[2]);
        }

        [Fact]
        public void AnImportedRecordingReportsItsVideoAndAudioFormats()
        {
            TsWriter ts = new TsWriter();
            ts.Pat(1, 0x100);
            // PMT stream type 0x02 is MPEG-2 video and 0x03 is MPEG audio. The two 0x06 private
            // streams are told apart by descriptor 0x6A (AC-3) and 0x7A (enhanced AC-3).
            ts.Pmt(0x100, 1, 0x200, (0x02, 0x200, new byte[0]), (0x06, 0x201, TsWriter.Descriptor(0x6A, 0)),
                (0x06, 0x204, TsWriter.Descriptor(0x7A, 0)), (0x03, 0x202, TsWriter.Language("eng")));
            // The first video PES carries the PCR. The second, at 93600, holds the sequence header
            // that gives the resolution, aspect ratio and frame rate.
            ts.Pes(0x200, 0xE0, 90000, 300, 81000);
            ts.Pes(0x200, 0xE0, 93600, SequenceHeader(720, 576, false));
            ts.Pes(0x201, 0xBD, 90000, Ac3Frame);
            ts.Pes(0x204, 0xBD, 90000, Eac3Frame);
            ts.Pes(0x202, 0xC0, 90000, MpegAudioFrame);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ts");
            ts.Save(file);
            VideoTrack track = new VideoTrack(file);
            // The temporary file is deleted right after parsing; the assertions below use only
            // what the track has stored.
            try { track.ParseProperties(); }
            finally { File.Delete(file); }

            Assert.Equal("720x576", track.Resolution.ToString());
            Assert.Equal(AspectRatio.Ar16x9, track.AR);
            Assert.Equal(FramesPerSecond.Fps25, track.FPS);
            Ac3AudioTrack ac3 = (Ac3AudioTrack)track.AudioTracks.Single(a => a.PID == 0x201), eac3 = (Ac3AudioTrack)track.AudioTracks.Single(a => a.PID == 0x204);
            // The AC-3 track has no language descriptor, hence the empty brackets; its header
            // gives 3/2 with LFE.
            Assert.Equal("Ac3Audio [] 448 kbit/s 48000 Hz AC3 DD32 LFE", ac3.ToString());
            Assert.Equal("Ac3Audio [] 192 kbit/s 48000 Hz E-AC3 DD20", eac3.ToString());
            MpegAudioTrack mpeg = (MpegAudioTrack)track.AudioTracks.Single(a => a.PID == 0x202);
            Assert.Equal("MpegAudio [eng] 256 kbit/s 48000 Hz Layer 2 / JointStereo  InArc", mpeg.ToString());
            Assert.False(mpeg.CRC);
            Assert.Equal(2, mpeg.Mode);
        }
    }
}
