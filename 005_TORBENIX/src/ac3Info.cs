/*
 * Describes one AC-3 audio frame header. An instance is built from a transport packet, from a PES
 * held in a BinaryList, or from such a PES plus a start position; the private init method takes
 * that same PES and start position. Per-instance fields keep the header codes, bitrate and frame
 * length. Static tables shared by all instances map codes to sample rates, bitrates, frame lengths
 * and mode names. Static helpers look these up by index and compute a frame length from a sample
 * rate with either a bitrate or a frame-size code.
 */
using DVR.Basics;
using TORBENIX.Basics;
using TORBENIX.Projects;
using TORBENIX.TS;
using System.Runtime.CompilerServices;
using System.Reflection.Emit;

namespace TORBENIX
{
  namespace TS
  { 
    /// <summary>
    /// Save the info contained in an AC3-header
    /// </summary>
    public class AC3Info  
    {
    
      #region fields

      /// <summary>
      /// Static and read-only, so it can be assigned only in its initializer or the static
      /// constructor and is shared by every instance. An AC-3 frame carries 1536 samples, which at
      /// 48 kHz spans 32 ms.
      /// </summary>
      public static readonly Timestamp AC3_Frametime;
      
      /// <summary>
      /// Buffer and read position used while walking the header bits; m_iPointer indexes into
      /// m_buf.
      /// </summary>
      byte[]			m_buf;
      int			    m_iPointer;
        int           payloadOffset;
        
      // private member var
      short m_fscod; // 00 48 kHz, 01 44.1Hz, 10 32 kHz, 11 reserved
      short m_bsid; // 01000
      short m_frmSize; //  6bit Frame Size code

	  int m_bitrate;
	  int m_frameLength;
      short m_ac3_frame_size_flag;
      /// <summary>
      /// The read-only tables cannot be replaced after type initialization, but their elements can
      /// still be written.
      /// </summary>
      static readonly int[] m_frmSizeTable;

      /// <summary>
      /// Static but not read-only, so any code in the class can replace the whole array.
      /// </summary>
      static string[] 				m_ac3Mode;
      
      static readonly int[] m_sampleRateAc3;
      
      static readonly int[] m_bitrateAc3;

      static readonly int[] m_frameLengthTable1;

      static readonly int[] m_frameLengthTable2;
      #endregion  
    
    
    
      
        #region Properties
        public bool IsAC3 {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
                return false;
         }
        }

      public short GetAC3Samplerate {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return 0;
        }
      }

      public short GetAC3Mode {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return 0; 
        }
      }

      public short GetLfMode {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return 0;
        }
      }

      public int GetBitrate {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return 0;
        }
      }
      
      #endregion

        #region member functions

      [MethodImpl(MethodImplOptions.NoInlining)]
      static AC3Info (){
      }
      
      /// <summary>
      /// An instance can be built from a single transport packet as well as from a PES buffer, with
      /// or without a start position.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public AC3Info (TransportPacket tp){
      }
      
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AC3Info (BinaryList pes){
            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AC3Info (BinaryList pes, int startPos){
            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void init(BinaryList pes, int startPos) {
            
        }
        
    /// <summary>
    /// Static, so no instance is needed: it takes a whole PES buffer and returns a Timestamp.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Timestamp GetLengthOfTrack(BinaryList pes){
      return null;
    }
      
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int	GetOffset ()    {
        return 0;
      }
      
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int	GetOffsetRelativ ()    {
        return 0;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int	GetBsid ()    {
        return 0;
      }

			[MethodImpl(MethodImplOptions.NoInlining)]
			public short GetBsmod ()    {
				return 0;
			}


      /// <summary>
      /// The three Formated helpers are static and take an index, so callers can pass a raw header
      /// code without building an AC3Info.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static string GetAC3ModeFormated (int index)    {
			return null;
      }
   
      [MethodImpl(MethodImplOptions.NoInlining)]
		  public static int GetAC3SamplerateFormated (int index)    {
      	return 0;
    	}
      
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static int GetBitrateFormated (int index)    {
        return 0;
      }
 
      /// <summary>
      /// Takes a sample rate and a 6-bit frame size code. AC-3 defines 38 frame size codes out of
      /// the 64 that 6 bits allow.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
	  public static int GetFrameLength2 (int sampeRate, int frmSize)		{
		return 0;
     }	

	  /// <summary>
	  /// Gets the frame length.
	  /// </summary>
	  /// <returns>The frame length.</returns>
	  /// <param name="sampleRate">Sample rate(kHz).</param>
	  /// <param name="bitRate">Bit rate(kbit/s).</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static int GetFrameLength (int sampleRate, int bitRate) {
		// For scale: with 1536 samples per frame, a 48 kHz, 448 kbit/s AC-3 stream has frames of
		// 448000 × 0.032 / 8 = 1792 bytes.
		return 0;
      }
		
		#endregion

    }
	}
}
