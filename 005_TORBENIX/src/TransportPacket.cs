/*
 * Models one MPEG transport stream packet. A constructor takes the raw packet bytes plus the
 * container's first video PTS and first PCR. A second constructor also takes a PID-to-stream-id
 * dictionary and a relaxed PES flag. Header and adaptation field values are cached in private
 * members behind read-only properties. parseAdaptationField reads from the packet array, and
 * InitPesSegment prepares the PES. Public setters rewrite the continuity counter, PID, PES stream
 * id and priority, with set as the bit-level helper. CreatePcrTs builds a packet from a PID,
 * continuity counter and PCR time.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using DVR.Basics;
using TORBENIX.Basics;
using TORBENIX.Projects;
using System.Collections.Generic;

namespace TORBENIX
{
	namespace TS
	{
			/// <summary>
			/// TS packet.
			/// </summary>
			public class TransportPacket    
			{

        #region Constant values
        /// <summary>
        /// A standard transport packet is 188 bytes. An M2TS packet is 192 because a 4-byte
        /// timestamp header precedes the same 188 bytes.
        /// </summary>
        public const int TSPacketLength = 188;
        public const int M2TSPacketLength = 192;
        /// <summary>
        /// Every transport packet starts with this sync byte as defined by MPEG-2 systems.
        /// </summary>
        public const byte SyncByte = 0x47;
        /// <summary>
        /// The continuity counter is a 4-bit field, so it counts 0 to 15 and wraps from 15 back to
        /// 0 on the next payload packet of the same PID.
        /// </summary>
        public const byte ContinuityCounterMaxValue = 15;
        /// <summary>
        /// PID 0x1FFF marks null packets, which carry only stuffing. PIDs are 13 bits wide, so this
        /// is the largest value.
        /// </summary>
        public const long NullPacketPid = 0x1FFF;
        #endregion

        #region fields
        bool isCorrupted = false;

        //data:
        Dictionary<long, byte> pidStreamId = null; // if refreshed pid-streamId-tuples for PES-generation are needed, use this reference
		//		decoded for faster acces:
		TORBENIX.Basics.Timestamp m_pcrTime = null;
        TORBENIX.Basics.Timestamp m_pcrNoCorrection = null;
		private byte[] tsPacketArray;
		private bool transport_error_indicator;
		private bool m_payloadUnitStartIndicator;
		private bool transportPriority;    
		private byte[] adaptationField;
		/// <summary>
		/// Two-bit header field: 00 means not scrambled, and the other values are left to the user
		/// by MPEG-2 systems.
		/// </summary>
		private byte m_transportScramblingControl;
		/// <summary>
		/// Two-bit field whose values are named in AdaptationField: 1 payload only, 2 adaptation
		/// field only, 3 both, 0 reserved.
		/// </summary>
		private byte m_adaptationFieldControl;
		/// <summary>
		/// Holds 0 to ContinuityCounterMaxValue in a short.
		/// </summary>
		private short m_continuityCounter;
		/// <summary>
		/// The payload begins right after the 4-byte header, or after the adaptation field length
		/// byte plus that many bytes: a 7-byte field gives 4 + 1 + 7 = 12.
		/// </summary>
		private int payloadOffset;

		/// <summary>
		/// Counts the adaptation field bytes after this length byte, so it ranges from 0 to 183 in
		/// a 188-byte packet.
		/// </summary>
		private byte m_AdaptionFieldLength;
		private bool discontinuity_indicator;
		private bool random_access_indicator;
		private bool Elementary_stream_priority_indicator;
		/// <summary>
		/// When set, a 6-byte PCR follows the flags byte of the adaptation field: a 33-bit base in
		/// 90 kHz units, 6 reserved bits and a 9-bit extension.
		/// </summary>
		private bool pcr_flag;
		private bool opcr_flag;
		private bool splicing_point_flag;
		private bool transport_private_data_flag;

        /// <summary>
        /// The extension counts 0 to 299 in 27 MHz ticks, and the full PCR is base × 300 +
        /// extension: base 1000 with extension 5 gives 300005.
        /// </summary>
        private int program_clock_reference_extended; // 9 bit

		private bool adaptation_field_extension_flag;
		private bool relaxePesMode;
		private bool isIdr;
		private bool needsDtsFix;
		private bool pesInitialized;

		/// <summary>
		/// 13-bit packet identifier held in a long, from 0 up to NullPacketPid.
		/// </summary>
		private long pid;

		PES pes;
        
        #endregion

        #region properties

		private TORBENIX.Basics.Timestamp FirstVideoPts {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return null;
			}
		}

		private TORBENIX.Basics.Timestamp FirstPcr {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return null;
			}
		}
		
		/// <summary>
		/// Reading and replacing the raw bytes use separate properties. TsPacketArraySet has only a
		/// setter, so it cannot be read back.
		/// </summary>
		public byte[] TsPacketArray {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return null;
			}
		}
		
		public byte[] TsPacketArraySet {
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
                return;
			}
		}

        /// <summary>
        /// In MPEG-2 systems this bit marks the packet where a new PES packet or PSI section
        /// begins.
        /// </summary>
        public bool PayloadUnitStartIndicator {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}

		public bool TransportPriority {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}
		
		public byte TransportScramblingControl {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return 0;
			}       
        }

		public byte AdaptationFieldControl {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return 0;
			}       
        }

		
		public int PayloadOffset {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return 0;
			}
		}
    
		public byte AdaptionFieldLenght {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return 0;
			}
		}

		public bool PCR_Flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}

		public bool OPCR_Flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}

		public bool Splicing_point_flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}

		public bool Transport_private_data_flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}

		public bool Adaptation_field_extension_flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}


		/// <summary>
		/// In MPEG-2 systems this bit marks a packet that helps a decoder start, such as one
		/// opening a video sequence or an audio frame.
		/// </summary>
		public bool Random_access_indicator {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}

		public bool HasPES {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}

		public bool IsIDR {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return false;
			}
		}

     public short ContinuityCounter {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return 0;
			}
		}

		public long PID {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return 0L;
			}
		}

		/// <summary>
		/// Returns the PES within the TP. Have to be initialized used first
		/// </summary>
		public PES Pes {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return null;
			}
		}

		/// <summary>
		/// Gets or sets the PCR, the correction is stored in the TransportStream.
		/// Should only be done globally how it is done in the demux.
		/// </summary>
		public TORBENIX.Basics.Timestamp PCR {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
                    return;
			}
		}

		public TORBENIX.Basics.Timestamp PcrNoCorrection{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get{
					return null;
			}
		}

		/// <summary>
		/// A set discontinuity indicator tells a decoder that the continuity counter or PCR
		/// timeline may jump in this packet, so the gap is not an error. This is the only flag here
		/// that can also be set.
		/// </summary>
		public bool Discontinuity_indicator{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get{
					return false;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set{
                return;
			}

		}

        #endregion
        #region operationns

        /// <summary>
        /// Initializes a new instance of the <see cref="DVR.TS.TransportPacket"/> class.
        /// </summary>
        /// <param name="TSarray">TSarray.</param>
        /// <param name="firstVideoPts">the first PTS of the mpeg-container. Necessary for PCR-Extension.</param>
        /// <param name="firstPcr">the first PCR of the mpeg-container. Necessary for PCR-Extension.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportPacket(byte[] TSarray, Timestamp firstVideoPts, Timestamp firstPcr){

		}


		/// <summary>
		/// Initializes a new instance of the <see cref="DVR.TS.TransportPacket"/> class
		/// and re-read PidStreamId-tuples from that dict.
		/// </summary>
		/// <param name="TSarray">TS array.</param>
		/// <param name="pidPesId">current refreshed dict</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TransportPacket (byte[] TSarray, Dictionary<long, byte> pidPesId, TORBENIX.Basics.Timestamp firstVideoPts, TORBENIX.Basics.Timestamp firstPcr, bool relaxePesMode)
		{
		}

		/// <summary>
		/// Parse Adaptation Field and set local vars
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void parseAdaptationField(byte[] TSarray){
               
		}

        /// <summary>
        /// Takes no arguments, so it works only on state the constructor has already stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitPesSegment(){

		}

    
    /// <summary>
	/// setter function for continuity counter
	/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setContinuityCounter(byte newValue) {
      
		}

		/// <summary>
    	/// setter function for PID
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setPID(long pid) {
            
		}

		/// <summary>
		/// setter function for Pes.Stream_ID()
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void setPesStreamID(byte streamID) {
     
		}

		/// <summary>
		/// Sets the transport priority_indicator.
		/// </summary>
		/// <param name="prio">If set to <c>true</c> prio.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTransportPriority (bool prio)
		{
     
		}

        /// <summary>
        /// Returns a TransportPacket, so the caller gets a packet object rather than raw bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportPacket Clone() {
			return null;
        }

        /// <summary>
		/// Deletes or fills the PCR field of an TS-packet with 0
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeletePCRField() {
            
		}

		/// <summary>
		/// Creates a PCR ts only, no PTS or DTS
		/// </summary>
		/// <param name="_pcrTime">Timestamp for PCr base</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TransportPacket CreatePcrTs(long pid, short cc, Timestamp _pcrTime) {
			// pid and cc become the header's PID and continuity counter. In MPEG-2 systems a
			// packet carrying only a PCR uses adaptation field control 2, so all 184 bytes after
			// the header belong to the adaptation field.
			return null;
        }

        /// <summary>
        /// Principal function to edit arbitrary varibales in the TS-Packet
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void set(byte[] array, int pos, int value, int bitToSet, bool toggle) {
            
		}
        
        #endregion

    	[MethodImpl(MethodImplOptions.NoInlining)]
    	public override string ToString() {
    		return null;

 	    }
    }
}
}
