/*
 * Shared vocabulary for frame checking. CheckNalTypes chooses a NAL checking approach, and
 * FrameType orders results from NoFrame up to IDR_Frame. IFrameChecker is the contract the
 * CheckNal wrappers implement: feed data through CheckTransportPacket, then read Frame and
 * GetFrameCount.
 */
using System.Runtime.CompilerServices;
using DVR.Basics;
using TORBENIX;
using TORBENIX.TS;

namespace TORBENIX
{
	namespace TS
	{

			/// <summary>
			/// Possible Types to choose to algorithm for NAl 7
			/// </summary>
			///
			public enum CheckNalTypes
			{
				AllNal,
				/// <summary>
				/// In H.264, NAL unit type 5 is an IDR slice, 7 a sequence parameter set and 9 an
				/// access unit delimiter.
				/// </summary>
				OnlyNal5,
				OnlyNal7,
				OnlyNal9,
				CheckSimple
			}

			/// <summary>
			/// Frame types to enumerate the different framesx
			/// </summary>
			public enum FrameType{
				NoFrame,
				B_Frame,
				P_Frame,
				I_Frame,
				IDR_Frame
			}

			/// <summary>
			/// Frame checker interface, should be implemented by all checker with the following signatures
			/// </summary>
			public interface IFrameChecker{

				/// <summary>
				/// Checks the TransportPacket
				/// </summary>
				/// <param name="tp">Tp.</param>
				void CheckTransportPacket(TransportPacket tp);

				/// <summary>
				/// Checks the TransportPacket
				/// </summary>
				/// <param name="blist">Tp.</param>
				void CheckTransportPacket(BinaryList blist);

				/// <summary>
				/// Checks the TransportPacket
				/// </summary>
				/// <param name="array">Tp.</param>
				void CheckTransportPacket(byte[] array);

				/// <summary>
				/// Gets the next full Frame, NoFrame if unsuccessful
				/// </summary>
				/// <returns>The frame.</returns>
				FrameType Frame ();

				/// <summary>
				/// Gets the overall frame count for all tracks.
				/// </summary>
				/// <returns>The frame count.</returns>
				int GetFrameCount();
			}
	}
}
