/*
 * Checks the packet builders against the TransportPacket parser. Packets from SimpleMuxer and from
 * the two simple packetizers are parsed again from their raw bytes and compared field by field.
 * Their payload bytes are joined and compared with what went in.
 */
using System.Collections.Generic;
using System.Linq;
using TORBENIX.Basics;
using TORBENIX.TS;
using Xunit;

namespace TORBENIX.Tests.TS
{
    public class PacketGenerationTests
    {
        /// <summary>
        /// Parses a packet again from its bytes alone, so the checks see only what was written into
        /// the array.
        /// </summary>
        static TransportPacket Parse(TransportPacket tp) => new TransportPacket(tp.TsPacketArray, null, null);

        /// <summary>
        /// Returns the payload past the PES header when the packet starts one; otherwise past the
        /// transport packet header and any adaptation field.
        /// </summary>
        static byte[] Payload(TransportPacket tp) => tp.TsPacketArray.Skip(tp.HasPES ? tp.Pes.PayloadOffset : tp.PayloadOffset).ToArray();

        [Fact]
        public void MuxedPacketsParseBackWithTheirPayloadPesTimestampsAndCounters()
        {
            byte[] payload = Enumerable.Range(0, 400).Select(n => (byte)n).ToArray();
            SimpleMuxer muxer = new SimpleMuxer();
            muxer.SetDataPayload(payload);
            // Arguments: continuity counter starting at 14, PCR 123456 in the first packet, stream
            // id 0xE0, and PTS and DTS just below the wrap, so the largest timestamp values get
            // encoded.
            List<TransportPacket> packets = muxer.CreateTransportPackets(0x300, 14, true, new Timestamp(123456), true, 0xE0, true,
                new Timestamp(TsWriter.Wrap - 5), new Timestamp(TsWriter.Wrap - 3605)).Select(Parse).ToList();

            // The 4-bit continuity counter goes 14, 15 and then wraps to 0 across the three
            // packets the 400 bytes need.
            Assert.Equal(new short[] { 14, 15, 0 }, packets.Select(tp => tp.ContinuityCounter));
            Assert.All(packets, tp => Assert.Equal(0x300, tp.PID));
            TransportPacket first = packets[0];
            Assert.True(first.PayloadUnitStartIndicator && first.PCR_Flag && first.HasPES);
            Assert.False(packets[1].PayloadUnitStartIndicator || packets[1].PCR_Flag);
            Assert.Equal(123456, first.PCR.Ticks);
            // PES_packet_length 413 is the 400 payload bytes plus 3 bytes of flags and header
            // length and 10 bytes of PTS and DTS.
            Assert.Equal(new long[] { 0xE0, TsWriter.Wrap - 5, TsWriter.Wrap - 3605, 413 }, new long[] { first.Pes.StreamId, first.Pes.PTS.Ticks, first.Pes.DTS.Ticks, first.Pes.PacketLength });
            Assert.Equal(payload, packets.SelectMany(Payload));
        }

        [Fact]
        public void PacketizersMoveThePcrOutAndTheAdaptationFieldIntoPesStuffing()
        {
            TsWriter ts = new TsWriter();
            ts.Pes(0x200, 0xE0, 90000, 400, 81000, 86400);
            ts.Pes(0x201, 0xC0, 90000, 160);
            TransportPacket video = new TransportPacket(ts.Packets[0], null, null), audio = new TransportPacket(ts.Packets[3], null, null);

            // The PCR moves into a packet with only an adaptation field. The data packet after it
            // has only payload and keeps the original continuity counter, since a packet without
            // payload does not advance the counter.
            List<TransportPacket> packets = VideoPacketizerSimple.RemoveAdaptionField(video).Select(Parse).ToList();
            Assert.Equal(2, packets.Count);
            Assert.Equal(new long[] { 0x200, 81000, AdaptationField.Adaptation_field_only }, new long[] { packets[0].PID, packets[0].PCR.Ticks, packets[0].AdaptationFieldControl });
            TransportPacket data = packets[1];
            Assert.Equal(AdaptationField.payload_only, data.AdaptationFieldControl);
            // The 8 bytes the adaptation field took become PES header stuffing, so the length
            // grows from 413 to 421.
            Assert.Equal(new long[] { 0x200, video.ContinuityCounter, 90000, 86400, 413 + 8 }, new long[] { data.PID, data.ContinuityCounter, data.Pes.PTS.Ticks, data.Pes.DTS.Ticks, data.Pes.PacketLength });
            Assert.Equal(Payload(video), Payload(data));

            TransportPacket single = Parse(Assert.Single(AudioPacketizerSimple.RemoveAdaptionField(audio)));
            Assert.Equal(AdaptationField.payload_only, single.AdaptationFieldControl);
            // The audio PES holds 3 + 5 + 160 = 168 bytes for flags, PTS and data after its length
            // field. Its 10 bytes of packet stuffing become PES stuffing, giving 178.
            Assert.Equal(new long[] { 0xC0, 90000, 178 }, new long[] { single.Pes.StreamId, single.Pes.PTS.Ticks, single.Pes.PacketLength });
            Assert.Equal(Payload(audio), Payload(single));

            TransportPacket middle = new TransportPacket(ts.Packets[1], null, null);
            // A packet without an adaptation field is passed back as the same object.
            Assert.Same(middle, Assert.Single(VideoPacketizerSimple.RemoveAdaptionField(middle)));
        }
    }
}
