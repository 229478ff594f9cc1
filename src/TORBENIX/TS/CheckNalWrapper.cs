/*
 * Implements IFrameChecker for H.264 video. Packets, raw bytes or a BinaryList go into
 * CheckTransportPacket, then Frame gives the frame type and GetFrameCount the count over all
 * tracks. Besides the current packet, a public CheckNAL and a useSimpleChecker flag, it exposes
 * Frame_num, which can also be set, and Pic_order_cnt_lsb of the frame being decoded. The doc
 * comments mark both as valid only during the call.
 */
using System.IO;
using TORBENIX;
using DVR.Basics;
using System.Runtime.CompilerServices;

namespace TORBENIX
{
	namespace TS
		{
			public class CheckNalWrapper : IFrameChecker
			{
			
				#region Fields

				/// <summary>
				/// current TransportPacket
				/// </summary>
				TransportPacket currentTP = null;

				// initialize in Constructor
				/// <summary>
				/// The _check nal.
				/// </summary>
				public CheckNAL _checkNal;

				bool useSimpleChecker;

				#endregion

				#region Properties

				/// <summary>
				/// Gets or sets the frame_num of the currently decoded AVC-Stream. only valid within this method, no persistent storage
				/// </summary>
				/// <value>The frame_num.</value>
				public int Frame_num {
					// In H.264, frame_num comes from the slice header and counts reference frames
					// modulo MaxFrameNum, restarting at 0 on each IDR picture.
					[MethodImpl(MethodImplOptions.NoInlining)]
					get {
							return _checkNal.FrameNum;
					} 
						[MethodImpl(MethodImplOptions.NoInlining)]
					set {
							_checkNal.FrameNum = value;
					}
				}
				/// <summary>
				/// Gets the POC lsb of current frame. only valid within this method, no persistent storage
				/// </summary>
				/// <value>The pic_order_cnt_lsb.</value>
				public int Pic_order_cnt_lsb {
					// In H.264 the slice header carries pic_order_cnt_lsb when pic_order_cnt_type
					// is 0. Its width is log2_max_pic_order_cnt_lsb_minus4 + 4 bits, so an 8-bit
					// field wraps at 256.
					[MethodImpl(MethodImplOptions.NoInlining)]
					get {
							return _checkNal.PicOrderCntLsb;
					} 
				}

				#endregion
				#region Methods
				/// <summary>
				/// simpleMode is the only constructor input, so the checking approach is fixed for
				/// the instance's lifetime.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public CheckNalWrapper (bool simpleMode){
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
