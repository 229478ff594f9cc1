/*
 * Models one MPEG transport stream packet. A constructor takes the raw packet bytes plus the
 * container's first video PTS and first PCR. A second constructor also takes a PID-to-stream-id
 * dictionary and a relaxed PES flag. Header and adaptation field values are cached in private
 * members behind read-only properties. parseAdaptationField reads from the packet array, and
 * InitPesSegment prepares the PES. Public setters rewrite the continuity counter, PID, PES stream
 * id and priority, with set as the bit-level helper. CreatePcrTs builds a packet from a PID,
 * continuity counter and PCR time.
 */
using System;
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
		Timestamp m_pcrTime = null;
        Timestamp m_pcrNoCorrection = null;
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
		Timestamp m_firstVideoPts;
		Timestamp m_firstPcr;
		/// <summary>
		/// The 33-bit PCR base wraps around at 2^33 ticks of 90 kHz, about 26.5 hours.
		/// </summary>
		const long PcrWrap = 1L << 33;
        
        #endregion

        #region properties

		private Timestamp FirstVideoPts {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return m_firstVideoPts;
			}
		}

		private Timestamp FirstPcr {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return m_firstPcr;
			}
		}
		
		/// <summary>
		/// Reading and replacing the raw bytes use separate properties. TsPacketArraySet has only a
		/// setter, so it cannot be read back.
		/// </summary>
		public byte[] TsPacketArray {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return tsPacketArray;
			}
		}
		
		public byte[] TsPacketArraySet {
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
                tsPacketArray = value;
                isCorrupted = value.Length != TSPacketLength || value[0] != SyncByte || (value[1] & 0x80) != 0;
                transport_error_indicator = (value[1] & 0x80) != 0;
                m_payloadUnitStartIndicator = (value[1] & 0x40) != 0;
                transportPriority = (value[1] & 0x20) != 0;
                pid = ((value[1] & 0x1F) << 8) | value[2];
                m_transportScramblingControl = (byte)(value[3] >> 6);
                m_adaptationFieldControl = (byte)((value[3] >> 4) & 3);
                m_continuityCounter = (short)(value[3] & 0x0F);
                parseAdaptationField(value);
                payloadOffset = (m_adaptationFieldControl & 1) == 0 ? TSPacketLength : (m_adaptationFieldControl & 2) == 0 ? 4 : Math.Min(TSPacketLength, 5 + m_AdaptionFieldLength);
                pes = null;
                isIdr = pesInitialized = false;
                if (m_payloadUnitStartIndicator && payloadOffset < TSPacketLength)
                    InitPesSegment();
			}
		}

        /// <summary>
        /// In MPEG-2 systems this bit marks the packet where a new PES packet or PSI section
        /// begins.
        /// </summary>
        public bool PayloadUnitStartIndicator {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return m_payloadUnitStartIndicator;
			}
		}

		public bool TransportPriority {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return transportPriority;
			}
		}
		
		public byte TransportScramblingControl {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return m_transportScramblingControl;
			}       
        }

		public byte AdaptationFieldControl {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return m_adaptationFieldControl;
			}       
        }

		
		public int PayloadOffset {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return payloadOffset;
			}
		}
    
		public byte AdaptionFieldLength {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return m_AdaptionFieldLength;
			}
		}

		public bool PCR_Flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return pcr_flag;
			}
		}

		public bool OPCR_Flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return opcr_flag;
			}
		}

		public bool Splicing_point_flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return splicing_point_flag;
			}
		}

		public bool Transport_private_data_flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return transport_private_data_flag;
			}
		}

		public bool Adaptation_field_extension_flag {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return adaptation_field_extension_flag;
			}
		}


		/// <summary>
		/// In MPEG-2 systems this bit marks a packet that helps a decoder start, such as one
		/// opening a video sequence or an audio frame.
		/// </summary>
		public bool Random_access_indicator {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return random_access_indicator;
			}
		}

		public bool HasPES {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return pes != null;
			}
		}

		public bool IsIDR {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return isIdr;
			}
		}

     public short ContinuityCounter {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return m_continuityCounter;
			}
		}

		public long PID {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return pid;
			}
		}

		/// <summary>
		/// Returns the PES within the TP. Have to be initialized used first
		/// </summary>
		public PES Pes {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return pes;
			}
		}

		/// <summary>
		/// Gets or sets the PCR, the correction is stored in the TransportStream.
		/// Should only be done globally how it is done in the demux.
		/// </summary>
		public Timestamp PCR {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
					return m_pcrTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
                if (pcr_flag && value != null)
                {
                    WritePcr(tsPacketArray, value.Ticks, program_clock_reference_extended);
                    m_pcrNoCorrection = new Timestamp(value.Ticks & (PcrWrap - 1));
                    m_pcrTime = value;
                }
			}
		}

		public Timestamp PcrNoCorrection{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get{
					return m_pcrNoCorrection;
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
					return discontinuity_indicator;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set{
                if (m_AdaptionFieldLength > 0)
                {
                    SetBit(tsPacketArray, 5, value ? 1 : 0, 7, false);
                    discontinuity_indicator = value;
                }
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
            m_firstVideoPts = firstVideoPts;
            m_firstPcr = firstPcr;
            TsPacketArraySet = TSarray;

		}


		/// <summary>
		/// Initializes a new instance of the <see cref="DVR.TS.TransportPacket"/> class
		/// and re-read PidStreamId-tuples from that dict.
		/// </summary>
		/// <param name="TSarray">TS array.</param>
		/// <param name="pidPesId">current refreshed dict</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TransportPacket (byte[] TSarray, Dictionary<long, byte> pidPesId, Timestamp firstVideoPts, Timestamp firstPcr, bool relaxePesMode)
		{
			pidStreamId = pidPesId;
			this.relaxePesMode = relaxePesMode;
			m_firstVideoPts = firstVideoPts;
			m_firstPcr = firstPcr;
			TsPacketArraySet = TSarray;
		}

		/// <summary>
		/// Parse Adaptation Field and set local vars
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void parseAdaptationField(byte[] TSarray){
            m_AdaptionFieldLength = (m_adaptationFieldControl & 2) != 0 ? TSarray[4] : (byte)0;
            byte flags = m_AdaptionFieldLength > 0 ? TSarray[5] : (byte)0;
            discontinuity_indicator = (flags & 0x80) != 0;
            random_access_indicator = (flags & 0x40) != 0;
            Elementary_stream_priority_indicator = (flags & 0x20) != 0;
            pcr_flag = (flags & 0x10) != 0 && m_AdaptionFieldLength >= 7;
            opcr_flag = (flags & 0x08) != 0;
            splicing_point_flag = (flags & 0x04) != 0;
            transport_private_data_flag = (flags & 0x02) != 0;
            adaptation_field_extension_flag = (flags & 0x01) != 0;
            m_pcrNoCorrection = m_pcrTime = null;
            if (!pcr_flag)
                return;
            long pcrBase = ((long)TSarray[6] << 25) | ((long)TSarray[7] << 17) | ((long)TSarray[8] << 9) | ((long)TSarray[9] << 1) | ((long)TSarray[10] >> 7);
            program_clock_reference_extended = ((TSarray[10] & 1) << 8) | TSarray[11];
            m_pcrNoCorrection = new Timestamp(pcrBase);
            // A PCR below the container's first PCR has wrapped around.
            m_pcrTime = new Timestamp(m_firstPcr != null && pcrBase < m_firstPcr.Ticks ? pcrBase + PcrWrap : pcrBase);
               
		}

        /// <summary>
        /// Takes no arguments, so it works only on state the constructor has already stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitPesSegment(){
            pesInitialized = true;
            byte[] a = tsPacketArray;
            if (payloadOffset + 9 > TSPacketLength || a[payloadOffset] != 0 || a[payloadOffset + 1] != 0 || a[payloadOffset + 2] != 1)
                return;
            PES header = new PES(a, payloadOffset, relaxePesMode);
            if (!header.IsValid)
                return;
            pes = header;
            if (pidStreamId != null)
                pidStreamId[pid] = header.StreamId;
            if ((header.StreamId & 0xF0) != 0xE0)
                return;
            // An H.264 IDR slice (NAL type 5); an MPEG-2 picture (00) or sequence (B3) start code ends the search.
            for (int i = header.PayloadOffset; i + 3 < TSPacketLength && !isIdr; i++)
                if (a[i] == 0 && a[i + 1] == 0 && a[i + 2] == 1)
                {
                    if (a[i + 3] == 0 || (a[i + 3] & 0x80) != 0)
                        break;
                    isIdr = (a[i + 3] & 0x1F) == 5;
                }

		}

    
    /// <summary>
	/// setter function for continuity counter
	/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setContinuityCounter(byte newValue) {
            tsPacketArray[3] = (byte)((tsPacketArray[3] & 0xF0) | (newValue & 0x0F));
            m_continuityCounter = (short)(newValue & 0x0F);
      
		}

		/// <summary>
    	/// setter function for PID
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setPID(long pid) {
            tsPacketArray[1] = (byte)((tsPacketArray[1] & 0xE0) | ((pid >> 8) & 0x1F));
            tsPacketArray[2] = (byte)pid;
            this.pid = pid & NullPacketPid;
            
		}

		/// <summary>
		/// setter function for Pes.Stream_ID()
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void setPesStreamID(byte streamID) {
            if (pes != null)
                pes.StreamId = streamID;
     
		}

		/// <summary>
		/// Sets the transport priority_indicator.
		/// </summary>
		/// <param name="prio">If set to <c>true</c> prio.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void SetTransportPriority (bool prio)
		{
            SetBit(tsPacketArray, 1, prio ? 1 : 0, 5, false);
            transportPriority = prio;
     
		}

        /// <summary>
        /// Returns a TransportPacket, so the caller gets a packet object rather than raw bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportPacket Clone() {
			return new TransportPacket((byte[])tsPacketArray.Clone(), pidStreamId, m_firstVideoPts, m_firstPcr, relaxePesMode);
        }

        /// <summary>
		/// Deletes or fills the PCR field of an TS-packet with 0
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DeletePCRField() {
            if (!pcr_flag)
                return;
            // The fields after the PCR (OPCR, splice countdown, private data, extension) move up by
            // its 6 bytes; the freed bytes at the end of the adaptation field become stuffing.
            int end = 5 + m_AdaptionFieldLength;
            Array.Copy(tsPacketArray, 12, tsPacketArray, 6, end - 12);
            for (int i = end - 6; i < end; i++)
                tsPacketArray[i] = 0xFF;
            SetBit(tsPacketArray, 5, 0, 4, false);
            TsPacketArraySet = tsPacketArray;
            
		}

		/// <summary>
		/// Creates a PCR ts only, no PTS or DTS
		/// </summary>
		/// <param name="pcrTime">Timestamp for PCr base</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TransportPacket CreatePcrTs(long pid, short cc, Timestamp pcrTime) {
			// pid and cc become the header's PID and continuity counter. In MPEG-2 systems a
			// packet carrying only a PCR uses adaptation field control 2, so all 184 bytes after
			// the header belong to the adaptation field.
			byte[] a = new byte[TSPacketLength];
			for (int i = 12; i < TSPacketLength; i++)
				a[i] = 0xFF;
			a[0] = SyncByte;
			a[1] = (byte)((pid >> 8) & 0x1F);
			a[2] = (byte)pid;
			a[3] = (byte)(0x20 | (cc & 0x0F));
			a[4] = 183;
			a[5] = 0x10;
			WritePcr(a, pcrTime.Ticks, 0);
			return new TransportPacket(a, null, null);
        }

        /// <summary>
        /// Principal function to edit arbitrary varibales in the TS-Packet
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetBit(byte[] array, int pos, int value, int bitToSet, bool toggle) {
            if (toggle)
                array[pos] ^= (byte)(1 << bitToSet);
            else if (value != 0)
                array[pos] |= (byte)(1 << bitToSet);
            else
                array[pos] &= (byte)~(1 << bitToSet);
            
		}
        
        /// <summary>
        /// Writes a PCR base (modulo 2^33), the 6 reserved bits and the 9-bit extension at bytes 6 to 11.
        /// </summary>
        private static void WritePcr(byte[] a, long pcrBase, int extension) {
            pcrBase &= PcrWrap - 1;
            a[6] = (byte)(pcrBase >> 25);
            a[7] = (byte)(pcrBase >> 17);
            a[8] = (byte)(pcrBase >> 9);
            a[9] = (byte)(pcrBase >> 1);
            a[10] = (byte)(((pcrBase & 1) << 7) | 0x7E | (extension >> 8));
            a[11] = (byte)extension;
        }

        #endregion

    	[MethodImpl(MethodImplOptions.NoInlining)]
    	public override string ToString() {
    		return string.Format("PID 0x{0:X4} CC {1} AFC {2}{3}{4}{5}", pid, m_continuityCounter, m_adaptationFieldControl, m_payloadUnitStartIndicator ? " PUSI" : "",
    		    pcr_flag ? " PCR " + m_pcrNoCorrection : "", pes != null ? string.Format(" PES 0x{0:X2} PTS {1}", pes.StreamId, pes.PTS) : "");

 	    }
    }
}
}
