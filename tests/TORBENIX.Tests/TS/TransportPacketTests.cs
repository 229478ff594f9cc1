/*
 * Checks a built PCR-only packet, then edits a generated video packet in place and checks that a
 * clone reads the new fields back and that dropping the clone's PCR leaves the original's.
 */
using TORBENIX.Basics;
using TORBENIX.TS;
using Xunit;

namespace TORBENIX.Tests.TS
{
    public class TransportPacketTests
    {
        [Fact]
        public void APcrPacketIsMadeAndAPacketEditedInPlaceReadsBackItsNewFields()
        {
            // The PCR is passed one wrap above 1234 and reads back as 1234; with no payload the
            // offset is 188.
            TransportPacket pcr = TransportPacket.CreatePcrTs(0x1FF, 5, new Timestamp(TsWriter.Wrap + 1234));
            Assert.Equal(new long[] { 0x1FF, 5, AdaptationField.Adaptation_field_only, 188, 1234 },
                new long[] { pcr.PID, pcr.ContinuityCounter, pcr.AdaptationFieldControl, pcr.PayloadOffset, pcr.PCR.Ticks });
            Assert.False(pcr.HasPES);

            TsWriter ts = TsWriter.Recording(90000, 1);
            TransportPacket tp = new TransportPacket(ts.Packets[2], null, null);
            tp.setPID(0x345);
            // The counter is a four-bit field, so 17 reads back as 1.
            tp.setContinuityCounter(17);
            tp.SetTransportPriority(true);
            tp.Discontinuity_indicator = true;
            tp.PCR = new Timestamp(777);
            tp.setPesStreamID(0xE1);
            TransportPacket copy = tp.Clone();
            Assert.Equal(new long[] { 0x345, 1, 777, 0xE1, 90000 }, new long[] { copy.PID, copy.ContinuityCounter, copy.PCR.Ticks, copy.Pes.StreamId, copy.Pes.PTS.Ticks });
            Assert.True(copy.TransportPriority && copy.Discontinuity_indicator);
            Assert.Contains("PID 0x0345 CC 1", tp.ToString());

            copy.DeletePCRField();
            TransportPacket read = new TransportPacket(copy.TsPacketArray, null, null);
            Assert.False(copy.PCR_Flag || read.PCR_Flag);
            Assert.Null(read.PCR);
            // 4 header bytes, the length byte and 7 adaptation bytes give 12.
            Assert.Equal(12, read.PayloadOffset);
            Assert.Equal(90000, read.Pes.PTS.Ticks);
            // The clone has its own bytes, so the original keeps its PCR.
            Assert.True(tp.PCR_Flag);
        }
    }
}
