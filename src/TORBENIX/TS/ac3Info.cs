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
using System;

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
      short m_bsmod;
      short m_acmod;
      short m_lfeon;
      /// <summary>
      /// The read-only tables cannot be replaced after type initialization, but their elements can
      /// still be written.
      /// </summary>
      static readonly int[] m_wordsAt48kHz;

      /// <summary>
      /// Static but not read-only, so any code in the class can replace the whole array.
      /// </summary>
      static string[] 				m_ac3Mode;
      
      static readonly int[] m_sampleRateAc3;
      
      static readonly int[] m_bitrateAc3;

      static readonly int[] m_wordsAt44kHz;

      static readonly int[] m_wordsAt32kHz;
      #endregion  
    
    
    
      
        #region Properties
        public bool IsAC3 {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
                return m_frameLength > 0;
         }
        }

      public short GetAC3Samplerate {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return m_fscod;
        }
      }

      public short GetAC3Mode {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return m_acmod;
        }
      }

      public short GetLfMode {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return m_lfeon;
        }
      }

      public int GetBitrate {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return m_bitrate;
        }
      }
      
      #endregion

        #region member functions

      [MethodImpl(MethodImplOptions.NoInlining)]
      static AC3Info (){
        AC3_Frametime = new Timestamp(2880);
        m_sampleRateAc3 = new[] { 48000, 44100, 32000 };
        // A/52 table 5.18: nominal bit rate (kbit/s) and words per syncframe by frmsizecod; at
        // 44.1 kHz the odd code of each pair carries one word more.
        m_bitrateAc3 = new[] { 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 384, 448, 512, 576, 640 };
        m_wordsAt44kHz = new[] { 69, 70, 87, 88, 104, 105, 121, 122, 139, 140, 174, 175, 208, 209, 243, 244, 278, 279, 348, 349,
          417, 418, 487, 488, 557, 558, 696, 697, 835, 836, 975, 976, 1114, 1115, 1253, 1254, 1393, 1394 };
        m_wordsAt48kHz = new int[38];
        m_wordsAt32kHz = new int[38];
        for (int code = 0; code < 38; code++) {
          m_wordsAt48kHz[code] = 2 * m_bitrateAc3[code >> 1];
          m_wordsAt32kHz[code] = 3 * m_bitrateAc3[code >> 1];
        }
        m_ac3Mode = new[] { "1+1", "1/0", "2/0", "3/0", "2/1", "3/1", "2/2", "3/2" };
      }
      
      /// <summary>
      /// An instance can be built from a single transport packet as well as from a PES buffer, with
      /// or without a start position.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public AC3Info (TransportPacket tp){
        BinaryList packet = new BinaryList();
        packet.AddRange(tp.TsPacketArray);
        init(packet, tp.HasPES ? tp.Pes.PayloadOffset : tp.PayloadOffset);
      }
      
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AC3Info (BinaryList pes){
            init(pes, 0);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AC3Info (BinaryList pes, int startPos){
            init(pes, startPos);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void init(BinaryList pes, int startPos) {
            m_buf = pes.ToArray();
            // A PES header is skipped: its PTS could look like a syncword.
            if (startPos + 9 <= m_buf.Length && m_buf[startPos] == 0 && m_buf[startPos + 1] == 0 && m_buf[startPos + 2] == 1)
                startPos += 9 + m_buf[startPos + 8];
            payloadOffset = startPos;
            Parse(startPos);
        }

        /// <summary>
        /// Reads the syncframe header (A/52 5.3.1, 5.3.2) of the first syncword at or after start;
        /// none, or one with a reserved code or another bsid (E-AC-3: 16), leaves IsAC3 false.
        /// </summary>
        private void Parse(int start) {
            m_frameLength = 0;
            for (m_iPointer = start; m_iPointer + 8 <= m_buf.Length; m_iPointer++) {
                if (m_buf[m_iPointer] != 0x0B || m_buf[m_iPointer + 1] != 0x77)
                    continue;
                BitStreamer bits = new BitStreamer(m_buf);
                bits.Position = (m_iPointer + 4) * 8;
                m_fscod = (short)bits.ReadBits(2);
                m_frmSize = (short)bits.ReadBits(6);
                m_bsid = (short)bits.ReadBits(5);
                m_bsmod = (short)bits.ReadBits(3);
                m_acmod = (short)bits.ReadBits(3);
                if (m_fscod == AC3_Samplerate.reserved || m_frmSize >= 38 || m_bsid > 8)
                    return;
                // cmixlev, surmixlev and dsurmod come before lfeon when the mode has them.
                bits.Position += ((m_acmod & 1) != 0 && m_acmod != 1 ? 2 : 0) + ((m_acmod & 4) != 0 ? 2 : 0) + (m_acmod == 2 ? 2 : 0);
                m_lfeon = bits.ReadBit();
                m_ac3_frame_size_flag = (short)(m_frmSize & 1);
                m_bitrate = m_bitrateAc3[m_frmSize >> 1];
                m_frameLength = GetFrameLength2(m_sampleRateAc3[m_fscod], m_frmSize);
                return;
            }
        }
        
    /// <summary>
    /// Static, so no instance is needed: it takes a whole PES buffer and returns a Timestamp.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Timestamp GetLengthOfTrack(BinaryList pes){
      // Frame after frame, each 1536 samples long at its own sample rate.
      AC3Info frame = new AC3Info(pes);
      double ticks = 0;
      for (; frame.IsAC3; frame.Parse(frame.m_iPointer + frame.m_frameLength))
        ticks += 1536 * 90000.0 / m_sampleRateAc3[frame.m_fscod];
      return new Timestamp((long)Math.Round(ticks));
    }
      
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int	GetOffset ()    {
        return m_iPointer;
      }
      
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int	GetOffsetRelativ ()    {
        return m_iPointer - payloadOffset;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int	GetBsid ()    {
        return m_bsid;
      }

			[MethodImpl(MethodImplOptions.NoInlining)]
			public short GetBsmod ()    {
				return m_bsmod;
			}


      /// <summary>
      /// The three Formated helpers are static and take an index, so callers can pass a raw header
      /// code without building an AC3Info.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static string GetAC3ModeFormated (int index)    {
			if (index >= 0 && index < m_ac3Mode.Length)
				return m_ac3Mode[index];
			return null;
      }
   
      [MethodImpl(MethodImplOptions.NoInlining)]
		  public static int GetAC3SamplerateFormated (int index)    {
      	if (index >= 0 && index < m_sampleRateAc3.Length)
      		return m_sampleRateAc3[index];
      	return 0;
    	}
      
      [MethodImpl(MethodImplOptions.NoInlining)]
      public static int GetBitrateFormated (int index)    {
        // index: frmsizecod
        if (index >= 0 && index < 38)
          return m_bitrateAc3[index >> 1];
        return 0;
      }
 
      /// <summary>
      /// Takes a sample rate and a 6-bit frame size code. AC-3 defines 38 frame size codes out of
      /// the 64 that 6 bits allow.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
	  public static int GetFrameLength2 (int sampleRate, int frmSize)		{
		// Bytes: two per word of the sample rate's column (Hz).
		if (frmSize < 0 || frmSize >= 38)
			return 0;
		int[] words = sampleRate == 48000 ? m_wordsAt48kHz : sampleRate == 44100 ? m_wordsAt44kHz : sampleRate == 32000 ? m_wordsAt32kHz : null;
		return words == null ? 0 : 2 * words[frmSize];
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
		// Whole words; the extra word of odd frame size codes at 44.1 kHz is in GetFrameLength2.
		// Hz and bit/s give the same.
		return (int)(2 * (96L * bitRate / sampleRate));
      }
		
		#endregion

    }
	}
}
