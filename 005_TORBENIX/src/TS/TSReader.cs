/*
 * Reads transport stream recordings in plain TS form with 188-byte packets or in M2TS form with
 * 192-byte packets. The reader holds a list of BinaryReaders with matching sizes, so one recording
 * may span several files. Data is pulled into a buffer by ReadBuffer and handed out packet by
 * packet through ReadNextTP and ReadPrevTP. The private sync-byte methods locate packet
 * boundaries, and ValidateTs and ValidateM2Ts choose the packet format. Along the way the reader
 * records PAT and PMT presence, PCR data, a PID-to-stream-id map and first and last timestamps,
 * and it reports progress through the Progress event.
 */
namespace TORBENIX.TS
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using DVR.Basics;
    using TORBENIX.Basics;
    using TORBENIX.Projects;

    /// <summary>
    /// Dies ist der Transport.Strom-Reader.
    /// </summary>
    public class TSreader
    {

#region Variables




        #region Public Objects
        /// <summary>
        /// Size of one MPEG transport packet in bytes.
        /// </summary>
        private const int m_tpSize = 188;
        /// <summary>
        /// The M2TS packet size: 188 transport bytes plus a 4-byte prefix per packet.
        /// </summary>
        private const int m_m2tsTpSize = 192;
        /// <summary>
        /// 32000 is not a multiple of 188 (170 × 188 = 31960, leaving 40) or of 192 (166 × 192 =
        /// 31872, leaving 128), so a full buffer can end inside a packet.
        /// </summary>
        private const int m_bufferSize = 32000;
        /// <summary>
        /// Twice m_bufferSize.
        /// </summary>
        private const int m_maxBufferSize = 64000;
        private const long m_triggerSize = 1000;
        private bool m_firstCheck;
        /// <summary>
        /// One reader per input file, so a single TSreader can hold several open files; Close is
        /// the public member for ending reading.
        /// </summary>
        private List<BinaryReader> m_br;
        private int m_index;
        /// <summary>
        /// File sizes are kept as long because a recording can pass int.MaxValue bytes;
        /// 2,147,483,647 bytes is only about 11.4 million 188-byte packets.
        /// </summary>
        private List<long> m_fileSize;
        private TrackDictionary m_int;
        private long m_size;
        private List<long> m_sizeToFile;
        private PMT m_pmt;
        private bool m_hasPat;
        private bool m_hasPmt;
        /// <summary>
        /// File positions are long for the same size reason as m_fileSize.
        /// </summary>
        private long m_filePosition;
        private long m_filePosPCR;
        private long m_pcrData;
        /// <summary>
        /// Maps a PID, held as a long, to a one-byte PES stream id.
        /// </summary>
        private Dictionary<long, byte> m_streamIds;
        TimestampHelper m_tsh;

        /// <summary>
        /// Both timestamps start as null, so code that reads them must allow for no timestamp
        /// having been found yet.
        /// </summary>
        Timestamp m_timestampStart = null;
        Timestamp m_timestampEnd = null;
        string m_fileName;
        bool m_M2TS_Mode;
        bool m_tinyFiles;
        ProgressHandler m_progress;
        #endregion 

        #region Public diverses methods

        public TimestampHelper TimestampHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(TimestampHelper); }
        }

        #endregion Public diverses methods
        #region Publich properties of things

        /// <summary>
        /// Returns 0, so a caller sees the first sync byte at the very start of the file.
        /// </summary>
        public long FirstSyncByte
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
        }

        public long FileSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFileSize(long size)
        {
        }
        /// <summary>
        /// Returns false on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsTinyFiles()
        {
            return default(bool);
        }

        /// <summary>
        /// Returns 0, so a caller sees PID 0 as the PCR PID.
        /// </summary>
        public long PcrPID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
        }

        /// <summary>
        /// Returns default(PMT) whatever was set before.
        /// </summary>
        public PMT PmtInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(PMT);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Returns false whatever was set before, so a caller waiting for a PAT keeps waiting.
        /// </summary>
        public bool HasPAT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Returns false whatever was set before.
        /// </summary>
        public bool HasPMT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Returns null, so callers must check it before looking up a PID.
        /// </summary>
        public Dictionary<long, byte> PidPesStreamId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Dictionary<long, byte>);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {

            }
        }

        /// <summary>
        /// Gets the current tracks.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TrackDictionary GetCurrentTracks()
        {
            // Returns default(TrackDictionary) for every call.
            return default(TrackDictionary);
        }

        /// <summary>
        /// DebuggerStepThrough on these accessors makes the debugger step over them rather than
        /// into them; the getter returns false, so the reader reports plain TS mode.
        /// </summary>
        public bool M2TS_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return default(bool);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            set
            {
            }
        }

        /// <summary>
        /// Returns 0, so a loop that steps a file position by TsPaketSize would never advance and
        /// needs a guard.
        /// </summary>
        public int TsPaketSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return default(int);
            }
        }

        /// <summary>
        /// Returns 0 whatever was set before.
        /// </summary>
        public long Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return default(long);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            set
            {
            }
        }

        /// <summary>
        /// PIDs as long values, while AddPidsToFilter takes them as strings in a StringCollection;
        /// returns null here.
        /// </summary>
        public List<long> PIDfilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return default(List<long>);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            set
            {
            }
        }


        #region searching for begin and end timestamps
        /// <summary>
        /// Private, so the highest and lowest timestamps are available only inside the reader; both
        /// getters return default(Timestamp).
        /// </summary>
        Timestamp HighTimestamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Timestamp);
            }
        }

        Timestamp LowTimestamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(Timestamp);
            }
        }
        #endregion searching for begin and end timestamps
#endregion Publich properties of all things

#endregion Variables

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="TSreader"/> Klasse.
        /// </summary>
        /// <param name="videoTrack">The video track.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSreader(VideoTrack videoTrack)
        {
        }

        #region filter routines

        /// <summary>
        /// Returns 0 on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private long FindPcrTimestamp()
        {
            return default(long);
        }

        #endregion filter routines


#region Validate TS and M2TS-Mode
        /// <summary>
        /// Returns false for any track, as does ValidateM2Ts, so neither packet format is
        /// confirmed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateTs(VideoTrack videoTrack)
        {
            return default(bool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateM2Ts(VideoTrack videoTrack)
        {
            return default(bool);
        }
#endregion Validate TS and M2TS-Mode

#region main read and write functions

        /// <summary>
        /// Public member for ending reading; call it once the reader is no longer needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ReadBuffer()
        {
            // Returns false, which a caller reads as no further data.
            return default(bool);
        }

#endregion

#region Read TP methods
        /// <summary>
        /// brief Reads the next transport paket.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportPacket ReadNextTP()
        {
            // Returns default(TransportPacket), so a loop that reads until no packet is returned
            // stops at once; ReadPrevTP behaves the same way.
            return default(TransportPacket);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportPacket ReadPrevTP()
        {
            return default(TransportPacket);
        }
#endregion read tp methods
        /// <summary>
        /// brief Adds the pids to filter.
        /// </summary>
        /// <param name="pidFilter">The pid filter.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPidsToFilter(StringCollection pidFilter)
        {
        }

        /// <summary>
        /// Returns the next Transportpacketheader in array.
        /// </summary>
        /// <returns>The array.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetNextTPH(int tph)
        {
            // Returns default(byte[]), which is null, for any tph.
            return default(byte[]);
        }
#region locate file position
        /// <summary>
        /// Adds the next sync byte.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private long AddNextSyncByte()
        {
            // Returns 0 on every call.
            return default(long);
        }

        /// <summary>
        /// Gets the next sync byte.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte GetNextSyncByte()
        {
            // Returns 0 on every call.
            return default(byte);
        }

        /// <summary>
        /// Adds the points.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddPoints()
        {
        }

        /// <summary>
        /// Finds the sync byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindSyncByte()
        {
        }

        /// <summary>
        /// Checks the transport packet header.
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckTransportPacketHeader(long pos)
        {
            // Returns false for any pos, so no position is accepted as a packet header.
            return default(bool);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetBuffer()
        {
        }
#endregion locate file position
        /// <summary>
        /// Gets the file header.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetFileHeader()
        {
            // Returns null, so callers that inspect the header bytes must check for null.
            return default(byte[]);
        }

        /// <summary>
        /// Occurs when the progress changes.
        /// </summary>
        public event ProgressHandler Progress
        {
            // Custom add and remove accessors: subscribing runs these bodies instead of a
            // compiler-generated backing field.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        /// <summary>
        /// The int argument carries the progress value to each handler.
        /// </summary>
        public delegate void ProgressHandler(object sender, int progress);
    }
}
