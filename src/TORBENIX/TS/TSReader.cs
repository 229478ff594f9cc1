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
        private const int m_tpSize = TransportPacket.TSPacketLength;
        /// <summary>
        /// The M2TS packet size: 188 transport bytes plus a 4-byte prefix per packet.
        /// </summary>
        private const int m_m2tsTpSize = TransportPacket.M2TSPacketLength;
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
        private TrackDictionary m_tracks;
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
        VideoTrack m_track;
        long m_firstSyncByte;
        long m_pcrPid = TransportPacket.NullPacketPid;
        List<long> m_pidFilter = new List<long>();
        PmtParser m_pmtParser;
        /// <summary>
        /// The PMT section being gathered from its packets.
        /// </summary>
        BinaryList m_section;
        /// <summary>
        /// The bytes read last: m_bufferLength of them from file position m_bufferStart on. Read
        /// backwards, the buffer ends at the packet asked for.
        /// </summary>
        byte[] m_buffer = new byte[m_bufferSize];
        long m_bufferStart;
        int m_bufferLength;
        bool m_backwards;
        int m_lastProgress = -1;
        #endregion 

        #region Public diverses methods

        public TimestampHelper TimestampHelper
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_tsh; }
        }

        #endregion Public diverses methods
        #region Publich properties of things

        /// <summary>
        /// File position of the first packet; the bytes before it are the file header.
        /// </summary>
        public long FirstSyncByte
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_firstSyncByte; }
        }

        public long FileSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_size; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFileSize(long size)
        {
            m_size = size;
            ResetBuffer();
        }
        /// <summary>
        /// Whether a file of the recording is smaller than m_triggerSize bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsTinyFiles()
        {
            return m_tinyFiles;
        }

        /// <summary>
        /// PCR_PID of the program's PMT; 0x1FFF until the PMT is known.
        /// </summary>
        public long PcrPID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_pcrPid; }
        }

        /// <summary>
        /// The program read: its number and PMT PID from the PAT, or from the track.
        /// </summary>
        public PMT PmtInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_pmt;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_pmt = value;
            }
        }

        /// <summary>
        /// Set once a PAT has been read (or the track has one).
        /// </summary>
        public bool HasPAT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_hasPat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_hasPat = value;
            }
        }

        /// <summary>
        /// Set once the program's PMT has been read.
        /// </summary>
        public bool HasPMT
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_hasPmt;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_hasPmt = value;
            }
        }

        /// <summary>
        /// The PES stream id of each PID, refreshed by the PES headers read.
        /// </summary>
        public Dictionary<long, byte> PidPesStreamId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_streamIds;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_streamIds = value;

            }
        }

        /// <summary>
        /// Gets the current tracks.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TrackDictionary GetCurrentTracks()
        {
            // The PAT and PMT are read from the start when they have not passed yet.
            if (m_pmtParser == null)
            {
                long position = m_filePosition;
                List<long> filter = m_pidFilter;
                m_pidFilter = new List<long>();
                m_filePosition = m_firstSyncByte;
                for (int n = 0; n < 100000 && m_pmtParser == null; n++)
                    if (ReadNextTP() == null)
                        break;
                m_filePosition = position;
                m_pidFilter = filter;
            }
            m_tracks = new TrackDictionary();
            if (m_hasPat)
                m_tracks[0] = new Track { TrackType = TrackType.PAT };
            if (m_pmtParser == null)
                return m_tracks;
            m_tracks[m_pmt.PID] = new Track { TrackType = TrackType.PMT, PID = (int)m_pmt.PID };
            foreach (PMT_Stream stream in m_pmtParser.Streams.Values)
            {
                Track track = CreateTrack(stream.stream_type, stream.descriptor);
                if (track == null)
                    continue;
                track.PID = stream.elementary_PID;
                byte streamId;
                if (m_streamIds.TryGetValue(stream.elementary_PID, out streamId))
                    track.StreamId = streamId;
                m_tracks[stream.elementary_PID] = track;
            }
            if (m_pcrPid != TransportPacket.NullPacketPid && !m_tracks.ContainsKey(m_pcrPid))
                m_tracks[m_pcrPid] = new Track { TrackType = TrackType.PCR, PID = (int)m_pcrPid };
            return m_tracks;
        }

        /// <summary>
        /// The track of a PMT stream: by its stream_type, and for private data (0x06) by its
        /// descriptors; null for other streams.
        /// </summary>
        static Track CreateTrack(int streamType, LanguageDescriptor descriptor)
        {
            string lang = descriptor.Lang;
            switch (streamType)
            {
                case 0x01: case 0x02:
                    return new Track { TrackType = TrackType.MpegVideo };
                case 0x1B:
                    return new Track { TrackType = TrackType.H264Video };
                case 0x03: case 0x04:
                    return new MpegAudioTrack { TrackType = TrackType.MpegAudio, AacType = MpegAudioTrack.AacTypes._None, LanguageCode = lang };
                case 0x0F: case 0x11:
                    return new MpegAudioTrack { TrackType = TrackType.AacAudio, AacType = streamType == 0x0F ? MpegAudioTrack.AacTypes.MPEG2_AAC : MpegAudioTrack.AacTypes.MPEG4_AAC, LanguageCode = lang };
                case 0x81: case 0x84: case 0x87: case 0xA1:
                    return new Ac3AudioTrack { TrackType = TrackType.Ac3Audio, EAC3 = streamType != 0x81, LanguageCode = lang };
                case 0x82: case 0x85: case 0x86: case 0xA2:
                    return new DtsAudioTrack { TrackType = TrackType.DtsAudio, LanguageCode = lang };
                case 0x90:
                    return new BdSubtitleTrack { TrackType = TrackType.BluRaySubtitle, LanguageCode = lang };
                case 0x06:
                    // DVB: AC-3 (0x6A), E-AC-3 (0x7A), DTS (0x7B), teletext (0x56), subtitling (0x59).
                    if (descriptor.HasTag(0x6A) || descriptor.HasTag(0x7A))
                        return new Ac3AudioTrack { TrackType = TrackType.Ac3Audio, EAC3 = descriptor.HasTag(0x7A), LanguageCode = lang };
                    if (descriptor.HasTag(0x7B))
                        return new DtsAudioTrack { TrackType = TrackType.DtsAudio, LanguageCode = lang };
                    if (descriptor.HasTag(0x56))
                        return new TeletextTrack { TrackType = TrackType.Teletext, LanguageCode = lang };
                    if (descriptor.HasTag(0x59))
                        return new SubtitleTrack { TrackType = TrackType.DvbSubtitle, LanguageCode = lang };
                    break;
            }
            return null;
        }

        /// <summary>
        /// DebuggerStepThrough on these accessors makes the debugger step over them rather than
        /// into them; true when the files hold 192-byte M2TS packets.
        /// </summary>
        public bool M2TS_Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return m_M2TS_Mode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            set
            {
                m_M2TS_Mode = value;
            }
        }

        /// <summary>
        /// The step from one packet to the next in the file: 192 in M2TS mode, else 188.
        /// </summary>
        public int TsPaketSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return m_M2TS_Mode ? m_m2tsTpSize : m_tpSize;
            }
        }

        /// <summary>
        /// File position of the next packet, counted over all files of the recording.
        /// </summary>
        public long Position
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return m_filePosition;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            set
            {
                m_filePosition = value;
            }
        }

        /// <summary>
        /// PIDs as long values, while AddPidsToFilter takes them as strings in a StringCollection;
        /// when it is empty, every packet passes.
        /// </summary>
        public List<long> PIDfilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            get
            {
                return m_pidFilter;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            [DebuggerStepThrough]
            set
            {
                m_pidFilter = value ?? new List<long>();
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
            m_track = videoTrack;
            m_br = new List<BinaryReader>();
            m_fileSize = new List<long>();
            m_sizeToFile = new List<long>();
            StringCollection files = videoTrack.FileSegments;
            if (files == null || files.Count == 0)
                files = new StringCollection { videoTrack.FilePath };
            m_fileName = files[0];
            try
            {
                // The files follow each other as one stream; a packet may span two of them.
                foreach (string file in files)
                {
                    m_br.Add(new BinaryReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)));
                    long size = m_br[m_br.Count - 1].BaseStream.Length;
                    m_sizeToFile.Add(m_size);
                    m_fileSize.Add(size);
                    m_size += size;
                    m_tinyFiles |= size < m_triggerSize;
                }
                m_streamIds = videoTrack.PidPesStreamId ?? new Dictionary<long, byte>();
                m_hasPat = videoTrack.HasPAT;
                m_pmt = new PMT { PID = videoTrack.PmtPID, Program_Number = videoTrack.PmtProgramNr };
                if (videoTrack.Scanned)
                {
                    m_pcrPid = videoTrack.PcrPID;
                    m_M2TS_Mode = videoTrack.PacketSize == PacketSize.M2TS;
                }
                else
                    m_M2TS_Mode = !ValidateTs(videoTrack) && ValidateM2Ts(videoTrack);
                FindSyncByte();
                m_firstSyncByte = m_filePosition;
                m_tsh = new TimestampHelper(this, videoTrack);
            }
            catch
            {
                Close();
                throw;
            }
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
        /// Whether the files hold 188-byte packets (ValidateM2Ts: 192-byte ones); each sets the
        /// mode it checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateTs(VideoTrack videoTrack)
        {
            m_M2TS_Mode = false;
            return ValidatePackets();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ValidateM2Ts(VideoTrack videoTrack)
        {
            m_M2TS_Mode = true;
            return ValidatePackets();
        }

        /// <summary>
        /// Up to four packets in a row begin within the first buffer.
        /// </summary>
        private bool ValidatePackets()
        {
            for (long pos = 0; pos < Math.Min(m_size, m_bufferSize); pos++)
                if (CheckTransportPacketHeader(pos) && CheckTransportPacketHeader(pos + 2 * TsPaketSize))
                    return true;
            return false;
        }
#endregion Validate TS and M2TS-Mode

#region main read and write functions

        /// <summary>
        /// Public member for ending reading; call it once the reader is no longer needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Close()
        {
            foreach (BinaryReader reader in m_br)
                reader.Close();
            m_br.Clear();
            ResetBuffer();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ReadBuffer()
        {
            // Fills the buffer from m_bufferStart on, going on into the next file at the end of one.
            m_bufferLength = 0;
            for (long pos = m_bufferStart; m_bufferLength < m_bufferSize && pos < m_size; pos = m_bufferStart + m_bufferLength)
            {
                m_index = m_sizeToFile.FindLastIndex(start => start <= pos);
                Stream stream = m_br[m_index].BaseStream;
                stream.Position = pos - m_sizeToFile[m_index];
                int read = stream.Read(m_buffer, m_bufferLength, (int)Math.Min(m_bufferSize - m_bufferLength, m_fileSize[m_index] - stream.Position));
                if (read <= 0)
                    break;
                m_bufferLength += read;
            }
            return m_bufferLength > 0;
        }

        /// <summary>
        /// Makes the buffer hold the count bytes at file position pos; false past the end.
        /// </summary>
        private bool Fill(long pos, int count)
        {
            if (pos < m_bufferStart || pos + count > m_bufferStart + m_bufferLength)
            {
                if (pos < 0 || pos + count > m_size)
                    return false;
                m_bufferStart = m_backwards ? Math.Max(0, pos + count - m_bufferSize) : pos;
                ReadBuffer();
            }
            return pos + count <= m_bufferStart + m_bufferLength;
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
            // Null at the end; where no packet starts, the reader looks for the next one.
            m_backwards = false;
            for (byte[] packet; (packet = GetNextTPH(TransportPacket.TSPacketLength)) != null; )
            {
                if (packet[0] != TransportPacket.SyncByte)
                {
                    FindSyncByte();
                    continue;
                }
                TransportPacket tp = CreatePacket(packet);
                AddNextSyncByte();
                ReportProgress();
                if (m_pidFilter.Count == 0 || m_pidFilter.Contains(tp.PID))
                    return tp;
            }
            return null;
        }

        /// <summary>
        /// Reads the packet before Position and leaves Position at its start, so ReadNextTP reads
        /// it again; null at the first packet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TransportPacket ReadPrevTP()
        {
            m_backwards = true;
            while (m_filePosition - TsPaketSize >= m_firstSyncByte)
            {
                long start = m_filePosition -= TsPaketSize;
                // A packet just before the one read last, else one that follows a packet.
                while (GetNextSyncByte() != TransportPacket.SyncByte || m_filePosition != start && m_filePosition != m_firstSyncByte && !CheckTransportPacketHeader(m_filePosition - TsPaketSize))
                    if (--m_filePosition < Math.Max(m_firstSyncByte, start - m_bufferSize))
                        throw NoSyncByte(start);
                TransportPacket tp = CreatePacket(GetNextTPH(TransportPacket.TSPacketLength));
                if (m_pidFilter.Count == 0 || m_pidFilter.Contains(tp.PID))
                    return tp;
            }
            return null;
        }

        /// <summary>
        /// The packet read, noting what it tells of the PAT and the PMT.
        /// </summary>
        private TransportPacket CreatePacket(byte[] packet)
        {
            TransportPacket tp = new TransportPacket(packet, m_streamIds, m_track.FirstPts, m_track.FirstPcr, false);
            byte[] a = tp.TsPacketArray;
            int po = tp.PayloadOffset;
            if (po >= TransportPacket.TSPacketLength)
                return tp;
            if (tp.PID == 0 && tp.PayloadUnitStartIndicator && po + 1 + a[po] + 8 <= TransportPacket.TSPacketLength && a[po + 1 + a[po]] == 0)
            {
                // PAT: the first program (0 is the network PID) unless the track names one.
                int t = po + 1 + a[po];
                int end = Math.Min(TransportPacket.TSPacketLength, t + 3 + (((a[t + 1] & 0x0F) << 8) | a[t + 2]) - 4);
                m_hasPat = true;
                for (int i = t + 8; m_pmt.PID == 0 && i + 4 <= end; i += 4)
                    if (((a[i] << 8) | a[i + 1]) != 0)
                        m_pmt = new PMT { Program_Number = (a[i] << 8) | a[i + 1], PID = ((a[i + 2] & 0x1F) << 8) | a[i + 3] };
            }
            else if (tp.PID == m_pmt.PID && m_pmt.PID != 0 && m_pmtParser == null)
            {
                // PMT: gathered from the packet that starts it (after its pointer field) on.
                if (tp.PayloadUnitStartIndicator)
                {
                    m_section = new BinaryList();
                    po += 1 + a[po];
                }
                if (m_section == null || po >= TransportPacket.TSPacketLength)
                    return tp;
                m_section.AddRange(a, po, TransportPacket.TSPacketLength - po);
                if (m_section.Count < 3 || m_section.Count < 3 + (((m_section[1] & 0x0F) << 8) | m_section[2]))
                    return tp;
                if (m_section[0] == 2)
                {
                    m_pmtParser = new PmtParser(m_section.ToArray(), 0);
                    m_hasPmt = true;
                    m_pcrPid = m_pmtParser.PCR_Pid;
                }
                m_section = null;
            }
            return tp;
        }

        private TsReaderNoSyncByteException NoSyncByte(long position)
        {
            return new TsReaderNoSyncByteException(string.Format("No sync byte in {0} near position {1}.", m_fileName, position));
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
            // The tph bytes of the packet at Position after its M2TS prefix; null past the end.
            int prefix = TsPaketSize - TransportPacket.TSPacketLength;
            if (!Fill(m_filePosition, prefix + tph))
                return null;
            byte[] header = new byte[tph];
            Array.Copy(m_buffer, m_filePosition - m_bufferStart + prefix, header, 0, tph);
            return header;
        }
#region locate file position
        /// <summary>
        /// Adds the next sync byte.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private long AddNextSyncByte()
        {
            // Steps Position on to the next packet.
            return m_filePosition += TsPaketSize;
        }

        /// <summary>
        /// Gets the next sync byte.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte GetNextSyncByte()
        {
            // The first byte of the packet at Position, after its M2TS prefix; 0 past the end.
            byte[] header = GetNextTPH(1);
            return header == null ? (byte)0 : header[0];
        }

        /// <summary>
        /// Adds the points.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportProgress()
        {
            // Raises Progress when the percentage read changes.
            int progress = m_size == 0 ? 100 : (int)(m_filePosition * 100 / m_size);
            if (progress != m_lastProgress && m_progress != null)
                m_progress(this, m_lastProgress = progress);
        }

        /// <summary>
        /// Finds the sync byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FindSyncByte()
        {
            long start = m_filePosition;
            while (!CheckTransportPacketHeader(m_filePosition))
                if (++m_filePosition >= Math.Min(m_size, start + m_bufferSize))
                    throw NoSyncByte(start);
        }

        /// <summary>
        /// Checks the transport packet header.
        /// </summary>
        /// <param name="pos">The position.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckTransportPacketHeader(long pos)
        {
            // A sync byte at pos, and at the next packet when there is one.
            int prefix = TsPaketSize - TransportPacket.TSPacketLength;
            bool two = pos + 2 * TsPaketSize <= m_size;
            if (!Fill(pos, two ? 2 * TsPaketSize : TsPaketSize))
                return false;
            long i = pos - m_bufferStart + prefix;
            return m_buffer[i] == TransportPacket.SyncByte && (!two || m_buffer[i + TsPaketSize] == TransportPacket.SyncByte);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetBuffer()
        {
            m_bufferLength = 0;
        }
#endregion locate file position
        /// <summary>
        /// Gets the file header.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] GetFileHeader()
        {
            // The bytes before the first packet, such as a header a recorder wrote; often none.
            byte[] header = new byte[m_firstSyncByte];
            if (header.Length > 0 && Fill(0, header.Length))
                Array.Copy(m_buffer, header, header.Length);
            return header;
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
                m_progress += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                m_progress -= value;
            }
        }

        /// <summary>
        /// The int argument carries the progress value to each handler.
        /// </summary>
        public delegate void ProgressHandler(object sender, int progress);
    }
}
