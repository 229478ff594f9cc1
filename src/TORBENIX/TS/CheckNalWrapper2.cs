/*
 * Implements IFrameChecker for H.264 video. A transport packet, its raw bytes or a BinaryList goes
 * into one of the CheckTransportPacket overloads, and Frame and GetFrameCount then report the
 * results. It keeps the packet being checked, a public CheckNAL instance and a useSimpleChecker
 * flag. The constructor takes a simpleMode choice.
 */
using DVR.Basics;
using System.Runtime.CompilerServices;


namespace TORBENIX
{
	namespace TS
	{
			public class CheckNalWrapper2 : IFrameChecker
			{
			
				#region Fields

				/// <summary>
				/// Null until a packet is checked.
				/// </summary>
				TransportPacket currentTP = null;

				// initialize in Constructor
				public CheckNAL _checkNal;

				bool useSimpleChecker;

				#endregion

				#region Methods

				/// <summary>
				/// simpleMode is the only constructor input, so the checking approach is fixed for
				/// the instance's lifetime.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public CheckNalWrapper2 (bool simpleMode){
					useSimpleChecker = simpleMode;
					_checkNal = new CheckNAL(simpleMode ? CheckNalTypes.CheckSimple : CheckNalTypes.AllNal);
				}

				/// <summary>
				/// Checks the TransportPacket, no memory of last frame in this track!
				/// </summary>
				/// <param name="tp">Tp.</param>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public void CheckTransportPacket (TransportPacket tp){
					currentTP = tp;
					_checkNal.Check(tp);
				}

				/// <summary>
				/// Checks the TransportPacket, no memory of last frame in this track!
				/// </summary>
				/// <param name="array">Tp.</param>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public void CheckTransportPacket (byte[] array){
					_checkNal.Check(array, 0);
				}

				/// <summary>
				/// Checks the TransportPacket, no memory of last frame in this track!
				/// </summary>
				/// <param name="blist">Tp.</param>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public void CheckTransportPacket (BinaryList blist){
					_checkNal.Check(blist.ToArray(), 0);
				}

				/// <summary>
				/// Gets the next full Frame, NoFrame if unsuccessful or last frame
				/// </summary>
				/// <returns>The frame.</returns>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public FrameType Frame (){
					// NoFrame is the first FrameType member, value 0, so it is also the enum's
					// default value.
					return _checkNal.Frame;
				}

				/// <summary>
				/// Gets the overall frame count for all tracks.
				/// </summary>
				/// <returns>The frame count.</returns>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public int GetFrameCount (){
					return _checkNal.FrameCount;
				}

				/// <summary>
				/// Gets the mbin of first slice of last frame. Compare with m_mbinOfLastSlice if needed
				/// </summary>
				/// <returns>The first mb i slice.</returns>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public int FirstMbinSlice (){
					return _checkNal.FirstMbInSlice;
				}

				#endregion

			}

	}
}
