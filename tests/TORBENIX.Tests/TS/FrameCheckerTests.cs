/*
 * Feeds hand-built MPEG-2 and H.264 pictures to the frame checkers, each picture as one video PES
 * in its own packet. After every packet the tests record what the checker reports: the frame type
 * and frame count, and for H.264 also frame_num, pic_order_cnt_lsb and first_mb_in_slice. The
 * MPEG-2 test also rewrites a picture's temporal_reference. The radio checker is shown to count
 * packets with data rather than pictures.
 */
using System.Collections.Generic;
using System.Linq;
using TORBENIX.TS;
using Xunit;

namespace TORBENIX.Tests.TS
{
    public class FrameCheckerTests
    {
        /// <summary>One transport packet per picture: a video PES with the data.</summary>
        static List<TransportPacket> Pictures(params byte[][] pictures)
        {
            TsWriter ts = new TsWriter();
            foreach (byte[] picture in pictures)
                ts.Pes(0x200, 0xE0, 90000, picture);
            return ts.Packets.Select(p => new TransportPacket(p, null, null)).ToList();
        }

        /// <summary>An MPEG-2 picture header: temporal_reference, picture_coding_type (1 I, 2 P, 3 B), vbv_delay.</summary>
        static byte[] Picture(int temporalReference, int type) =>
            new byte[] { 0, 0, 1, 0 }.Concat(TsWriter.Bits(System.Convert.ToString(temporalReference << 3 | type, 2).PadLeft(13, '0') + "1111111111111111 000")).ToArray();

        /// <summary>An H.264 NAL unit with its start code, the emulation prevention bytes put in.</summary>
        static byte[] Nal(int header, string bits)
        {
            List<byte> nal = new List<byte> { 0, 0, 1, (byte)header };
            foreach (byte b in TsWriter.Bits(bits))
            {
                // H.264 does not allow 00 00 followed by a byte from 00 to 03 inside a NAL unit,
                // so a 03 is put after two zeros whenever such a byte comes next; for example 00
                // 00 01 becomes 00 00 03 01.
                if (b <= 3 && nal[nal.Count - 1] == 0 && nal[nal.Count - 2] == 0)
                    nal.Add(3);
                nal.Add(b);
            }
            return nal.ToArray();
        }

        /// <summary>
        /// An access unit delimiter: the 3-bit primary_pic_type followed by the RBSP stop bit.
        /// </summary>
        static byte[] Aud(string primaryPicType) => Nal(0x09, primaryPicType + "1");

        /// <summary>
        /// Slices: first_mb_in_slice, slice_type, pps 0, 4-bit frame_num, field_pic_flag 0, [idr_pic_id 0], 24-bit pic_order_cnt_lsb.
        /// </summary>
        static byte[] Slice(int header, string firstMb, string type, string frameNum, int poc) =>
            Nal(header, firstMb + type + "1" + frameNum + "0" + (header == 0x65 ? "1" : "") + System.Convert.ToString(poc, 2).PadLeft(24, '0') + "1");

        static byte[][] AvcPictures()
        {
            // High profile with a scaling list, log2_max_frame_num 4, poc type 0 with 24-bit lsb, not frame_mbs_only.
            byte[] sps = Nal(0x67, "01100100 00000000 00101000 1 010 1 1 0 1 1 000010001 0000000 1 1 000010101 010 0 00000101101 00000100100 0 1 1 0 0 1");
            byte[] pps = Nal(0x68, "1 1 0 0 1 1");
            return new[]
            {
                Aud("000").Concat(sps).Concat(pps).Concat(Slice(0x65, "1", "0001000", "0000", 0)).ToArray(),
                Aud("001").Concat(Slice(0x41, "1", "1", "0001", 3)).Concat(Slice(0x41, "0001011", "1", "0001", 3)).ToArray(),
                Aud("010").Concat(Slice(0x01, "1", "00111", "0010", 2)).ToArray(),
                Aud("000").Concat(Slice(0x41, "1", "0001000", "0010", 8)).ToArray(),
            };
        }

        [Fact]
        public void Mpeg2PicturesAreRecognisedCountedAndTheirTemporalReferenceSet()
        {
            byte[] sequence = { 0, 0, 1, 0xB3, 0x2D, 0x02, 0x40, 0x33, 0x24, 0x9F, 0x23, 0x80 };
            List<TransportPacket> packets = Pictures(sequence.Concat(Picture(2, 1)).ToArray(), Picture(5, 2), Picture(0, 3));
            Mpeg2FrameChecker checker = new Mpeg2FrameChecker();
            List<FrameType> frames = new List<FrameType>();
            foreach (TransportPacket tp in packets)
            {
                checker.CheckTransportPacket(tp);
                frames.Add(checker.Frame());
                if (tp == packets[0])
                {
                    // While the first packet is current, the sequence header's offset is the start
                    // of its PES payload.
                    Assert.Equal(tp.Pes.PayloadOffset, checker.GetSequenceHeaderOffset());
                    // SetTemporalReference returns a changed packet and leaves the current
                    // packet's bytes alone. With 0x2A5, the 10 bits 1010100101, the type 001 and
                    // the first vbv_delay bits make A9 4F; the original reference 2 gives 00 8F.
                    TransportPacket changed = checker.SetTemporalReference(0x2A5);
                    int offset = tp.Pes.PayloadOffset + sequence.Length;
                    Assert.Equal(new byte[] { 0xA9, 0x4F }, changed.TsPacketArray.Skip(offset + 4).Take(2));
                    Assert.Equal(new byte[] { 0x00, 0x8F }, tp.TsPacketArray.Skip(offset + 4).Take(2));
                }
            }
            Assert.Equal(new[] { FrameType.I_Frame, FrameType.P_Frame, FrameType.B_Frame }, frames.ToArray());
            Assert.Equal(3, checker.GetFrameCount());
            // After the last packet, which has no sequence header, the offset is -1.
            Assert.Equal(-1, checker.GetSequenceHeaderOffset());
        }

        [Fact]
        public void H264PicturesAreRecognisedAndCountedWithFrameNumAndPoc()
        {
            CheckNalWrapper checker = new CheckNalWrapper(false);
            List<string> seen = new List<string>();
            foreach (TransportPacket tp in Pictures(AvcPictures()))
            {
                checker.CheckTransportPacket(tp);
                // Fields are read after each packet; the P picture's second slice starts at
                // macroblock 10, yet the reported first_mb_in_slice stays 0.
                seen.Add(checker.Frame() + " " + checker.Frame_num + " " + checker.Pic_order_cnt_lsb + " " + checker.FirstMbinSlice());
            }
            // frame_num and the POC lsb are the values written into the slices: 0/0, 1/3, 2/2 and
            // 2/8.
            Assert.Equal(new[] { "IDR_Frame 0 0 0", "P_Frame 1 3 0", "B_Frame 2 2 0", "I_Frame 2 8 0" }, seen);
            Assert.Equal(4, checker.GetFrameCount());
        }

        [Fact]
        public void TheSimpleH264CheckerNeedsNoParameterSets()
        {
            // This checker is given raw access units rather than packets, and never sees the first
            // one, which carries the SPS and PPS.
            CheckNalWrapper2 checker = new CheckNalWrapper2(true);
            List<FrameType> frames = new List<FrameType>();
            foreach (byte[] picture in AvcPictures().Skip(1))
            {
                checker.CheckTransportPacket(picture);
                frames.Add(checker.Frame());
            }
            Assert.Equal(new[] { FrameType.P_Frame, FrameType.B_Frame, FrameType.I_Frame }, frames.ToArray());
            Assert.Equal(3, checker.GetFrameCount());
        }

        [Fact]
        public void RadioCountsEveryPacketWithDataAsAFrame()
        {
            TsWriter ts = new TsWriter();
            // A full 184-byte payload counts as a frame; the second packet has an empty payload
            // and yields NoFrame.
            ts.Packet(0x202, true, new byte[184]);
            ts.Packet(0x202, false, new byte[0], 9000);
            RadioFrameChecker checker = new RadioFrameChecker();
            List<FrameType> frames = new List<FrameType>();
            foreach (byte[] packet in ts.Packets)
            {
                checker.CheckTransportPacket(new TransportPacket(packet, null, null));
                frames.Add(checker.Frame());
            }
            Assert.Equal(new[] { FrameType.I_Frame, FrameType.NoFrame }, frames.ToArray());
            Assert.Equal(1, checker.GetFrameCount());
        }
    }
}
