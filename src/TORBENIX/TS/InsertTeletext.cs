/*
 * Holds teletext data for insertion into a transport stream. The constructor passes a binary file
 * name to Load, and callers then hand each video PTS and DTS to CheckAndInsert, which yields a
 * list of transport packets to add. Load is private, so a file can only be read through
 * construction.
 */
using System.Runtime.CompilerServices;
using DVR.Basics;
using TORBENIX.Projects;
using System.Collections.Generic;
using System.Linq;


namespace TORBENIX
{
    namespace TS
    {

			/// <summary>
			/// The file is a run of records of 54 bytes, one teletext line each, in the order of
			/// their timestamps: the PTS (8 bytes, little endian, 90 kHz ticks) and one EBU
			/// teletext data unit of ETSI EN 300 472 (data_unit_id 0x02 or 0x03, data_unit_length
			/// 0x2C, field_parity and line_offset, framing_code 0xE4, the magazine and packet
			/// address and the 40 data bytes, bits in the order of transmission).
			/// Records of one timestamp go out in one PES on TeletextPid.
			/// </summary>
			public class InsertTeletext
			{
				public const long TeletextPid = 0x205;
				const int RecordLength = 54;

				#region fields


				byte[] byteArray;
				long lineNr = 0;
				TORBENIX.Basics.Timestamp lastPCR;
				int continuityCounter;

				#endregion

				#region methods

				[MethodImpl(MethodImplOptions.NoInlining)]
				public InsertTeletext(string binaryFilename){
					// Load runs inside the constructor, so every instance has gone through Load
					// before CheckAndInsert can be called.
					Load (binaryFilename);
				}

				/// <summary>
				/// checks the given timestamps with the saved one
				/// </summary>
				/// <param name="vidPts">Vid pts.</param>
				/// <param name="vidDts">Vid dts.</param>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public List<TransportPacket> CheckAndInsert (TORBENIX.Basics.Timestamp vidPts, TORBENIX.Basics.Timestamp vidDts)
				{
					// The lines due by the video's decoding time (its PTS when it has no DTS) go out
					// as PES packets (EN 300 472: data_identifier 0x10, PES_header_data_length 0x24,
					// stuffing units up to a multiple of 184 bytes), each filling whole packets.
					List<TransportPacket> packets = new List<TransportPacket>();
					TORBENIX.Basics.Timestamp due = vidDts ?? vidPts, pts;
					while ((pts = ParseTimestamp()) != null && pts <= due)
					{
						List<byte> data = new List<byte> { 0x10 };
						for (; ParseTimestamp() == pts; lineNr++)
							data.AddRange(new System.ArraySegment<byte>(byteArray, (int)lineNr * RecordLength + 8, RecordLength - 8));
						while ((data.Count + 45) % 184 != 0)
						{
							data.AddRange(new byte[] { 0xFF, 0x2C });
							data.AddRange(Enumerable.Repeat((byte)0xFF, 44));
						}
						data.InsertRange(0, SimpleMuxer.PesHeader(0xBD, data.Count + 39, 1, 0, pts.Ticks, 31));
						for (int offset = 0; offset < data.Count; offset += 184)
						{
							byte[] a = new byte[TransportPacket.TSPacketLength];
							a[0] = TransportPacket.SyncByte;
							a[1] = (byte)((offset == 0 ? 0x40 : 0) | (TeletextPid >> 8));
							a[2] = (byte)(TeletextPid & 0xFF);
							a[3] = (byte)(0x10 | (continuityCounter++ & 0x0F));
							data.CopyTo(offset, a, 4, 184);
							packets.Add(new TransportPacket(a, null, null));
						}
						lastPCR = pts;
					}
					return packets;
				}
				/// <summary>
				/// Load given file. Assume Valid Timestamps beginning from beginging.
				/// </summary>
				/// <param name="filename">file to load.</param>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private void Load(string filename){
					byteArray = System.IO.File.ReadAllBytes(filename);
					lineNr = 0;
				}

				/// <summary>
				/// The timestamp of the record at lineNr; null past the last one.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private TORBENIX.Basics.Timestamp ParseTimestamp (){
					long offset = lineNr * RecordLength;
					return offset + RecordLength > byteArray.Length ? null : new TORBENIX.Basics.Timestamp(System.BitConverter.ToInt64(byteArray, (int)offset));
				}
				#endregion
			}


	}
}
