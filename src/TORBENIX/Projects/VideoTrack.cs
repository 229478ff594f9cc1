/*
 * Models one recorded video track as an object that XmlSerializer can read and write. Attributes
 * on the public properties decide what is stored: XmlElement and XmlArray members go into the XML,
 * while XmlIgnore members live only in memory. Private fields back those properties, and
 * timestamps are held both as tick counts and as Timestamp objects. The nested audio, other, cut,
 * error, format and chapter lists are written as XML arrays. XmlArrayItem attributes let the
 * listed subclasses keep their own element names. A separate dictionary class holds the
 * timestamp-to-position table and has its own Save and Load.
 */
namespace TORBENIX.Projects
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Drawing;
    using System.Collections.Specialized;
	using Basics;

	/// <summary>
	/// Fixes the root element name as VideoTrack when an instance is serialized on its own, so the
	/// name no longer depends on the class name.
	/// </summary>
	[XmlRoot("VideoTrack")]
    public class VideoTrack : Track, IComparable
	{
        #region Nested interfaces (instance)

        /// <summary>
        /// Chapter modes are stored in the XML as text, so a file holds Min05 rather than its
        /// number 3. The numbers run 0 to 7 in declaration order and do not match the figure in
        /// each name: Min10 casts to 4 and Min30 to 7.
        /// </summary>
        public enum AutoChapterType
        {
            /// <summary>
            /// On reading, the XmlEnum text is what gets matched, not the member name. Changing any
            /// of these strings makes files written earlier fail to load this value.
            /// </summary>
            [XmlEnum("None")]
            None = 0,
            [XmlEnum("Min01")]
            Min01 = 1,
            [XmlEnum("Min02")]
            Min02 = 2,
            [XmlEnum("Min05")]
            Min05 = 3,
            [XmlEnum("Min10")]
            Min10 = 4,
            [XmlEnum("Min15")]
            Min15 = 5,
            [XmlEnum("Min20")]
            Min20 = 6,
            [XmlEnum("Min30")]
            Min30 = 7
        }

        #endregion

        #region Data (instance)

        /// <summary>
        /// Backing store for the properties below. These fields are private, so XmlSerializer only
        /// ever reads and writes the public properties, never these fields directly.
        /// </summary>
        private bool useFakeBdConstrains;
        private long size;
        private Image previewImage;
        private string fingerPrint;
        [XmlIgnore]
        private RecordingMetadata recordingMetadata;
        private PacketSize packetSize = PacketSize.TS;
        private string version;
        private string name;
        private string title;
        private string description;
        private string filePath;
        private bool scanned;
        private long pcrPID;
        private long pmtPID;
        private long pmtProgramNr;
        private bool hasPAT;
        private long sizeIntern;
        private bool isRenamed;
        private long firstSyncByte;
        /// <summary>
        /// Tick-count forms of the first and last Pts and Pcr values, held next to the Timestamp
        /// fields of the same names.
        /// </summary>
        private long firstPtsInTicks;
        private long lastPtsInTicks;
        private long firstPcrInTicks;
        private long lastPcrInTicks;
        private bool isSourceMissing;
        private double duration;
        private bool onlyGopPts;
        private TORBENIX.Basics.FramesPerSecond fps;
        private TORBENIX.Basics.AspectRatio ar;
        private long keyFrameInterval;
        private AudioTrackList audioTracks;
        private OtherTrackList otherTracks;
        private StringCollection fileSegments;
        private CutList cutList;
        private ErrorList errorList;
        private VideoFormatList formatList;
        private ChapterList chapterList;
        private AutoChapterType autoChapterType;
        /// <summary>
        /// Its property carries XmlIgnore, so this table is not part of the track's XML. The
        /// dictionary class has its own Save and Load for it.
        /// </summary>
        private TimestampToPositionDictionary timestampsToPositions;
        /// <summary>
        /// Raw PAT and PMT bytes kept in memory only; the matching properties are XmlIgnore.
        /// </summary>
        private byte[] patData;
        private byte[] pmtData;
        private TORBENIX.Basics.Timestamp firstPts;
        private TORBENIX.Basics.Timestamp lastPts;
        private TORBENIX.Basics.Timestamp firstPcr;
        private TORBENIX.Basics.Timestamp lastPcr;
        /// <summary>
        /// Byte values keyed by a long PID; a dictionary allows only one byte per PID.
        /// </summary>
        private Dictionary<long, byte> pidPesStreamId;
        private bool hasTeletext;
        private string[] dotNamesOfTeletextsShown;
        private Resolution resolution;
        private string key;

		#endregion

        #region Init (instance)

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to create instances when
		/// reading.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public VideoTrack()
		{
            audioTracks = new AudioTrackList();
            otherTracks = new OtherTrackList();
            fileSegments = new StringCollection();
            cutList = new CutList();
            errorList = new ErrorList();
            formatList = new VideoFormatList();
            chapterList = new ChapterList();
		}

        /// <summary>
        /// A track for the recording file; ParseProperties reads its streams.
        /// </summary>
        public VideoTrack(string fileName) : this()
        {
            FilePath = fileName;
        }

        #endregion

        #region Support functions (instance)

        /// <summary>
        /// The net time of a gross time: the time less the parts of the cut areas before it. A time
        /// inside a cut maps to the cut's start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public TORBENIX.Basics.Timestamp CalcToNettoTimes(TORBENIX.Basics.Timestamp time)
        {
            long cut = 0;
            foreach (CutArea area in cutList)
                if (area.StartTime < time)
                    cut += Math.Min(area.EndTime.Ticks, time.Ticks) - area.StartTime.Ticks;
            return time - new TORBENIX.Basics.Timestamp(cut);
        }

        /// <summary>
        /// Reads the recording's streams into this track: packet size, first sync byte, size, the
        /// PAT, PMT and PCR PIDs, the video PID (a recording without video is Radio), the audio and
        /// other tracks with their languages and PES stream ids, and the first and last PTS and PCR
        /// with the duration between them. A single-file recording gets its file as its one file
        /// segment. A file that is no transport stream leaves the track unscanned. Video size,
        /// aspect ratio, frame rate and the audio formats come from the stream analysis.
        /// </summary>
        public void ParseProperties()
        {
            if (fileSegments.Count == 0)
                fileSegments.Add(System.IO.Path.GetFullPath(filePath));
            TORBENIX.TS.TSreader reader;
            try
            {
                reader = new TORBENIX.TS.TSreader(this);
            }
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException || e is TORBENIX.TS.TsReaderNoSyncByteException)
            {
                isSourceMissing = !System.IO.File.Exists(filePath);
                return;
            }
            try
            {
                packetSize = reader.M2TS_Mode ? PacketSize.M2TS : PacketSize.TS;
                firstSyncByte = reader.FirstSyncByte;
                size = reader.FileSize;
                TrackDictionary tracks = reader.GetCurrentTracks();
                hasPAT = reader.HasPAT;
                pmtPID = reader.PmtInfo.PID;
                pmtProgramNr = reader.PmtInfo.Program_Number;
                pcrPID = reader.PcrPID;
                TrackType = TrackType.Radio;
                PID = 0;
                foreach (Track track in tracks.Values)
                    if (track.TrackType == TrackType.MpegVideo || track.TrackType == TrackType.H264Video)
                    {
                        PID = track.PID;
                        TrackType = track.TrackType;
                    }
                    else if (PID == 0 && track is AudioTrack)
                        PID = track.PID;
                TORBENIX.Basics.Timestamp[] first = ReadTimestamps(reader, tracks, false), last = ReadTimestamps(reader, tracks, true);
                FirstPts = first[0];
                FirstPcr = first[1];
                LastPts = last[0];
                LastPcr = last[1];
                // Across a wraparound of the 33-bit PTS the difference is taken modulo 2^33.
                duration = firstPts == null || lastPts == null ? 0 : ((lastPts.Ticks - firstPts.Ticks) & ((1L << 33) - 1)) / (TORBENIX.Basics.Timestamp.TicksPerMillisecond * 1000.0);
                pidPesStreamId = reader.PidPesStreamId;
                byte streamId;
                if (pidPesStreamId.TryGetValue(PID, out streamId))
                    StreamId = streamId;
                audioTracks.Clear();
                otherTracks.Clear();
                foreach (Track track in reader.GetCurrentTracks().Values)
                    if (track is AudioTrack audio)
                        audioTracks.Add(audio);
                    else if (track is OtherTrack other)
                        otherTracks.Add(other);
                ReadFormats(reader);
                isSourceMissing = false;
                scanned = true;
            }
            finally
            {
                reader.Close();
            }
        }

        /// <summary>
        /// The first PTS of the track's PID and the first PCR, or, read backwards from the end, the
        /// last ones. Read forwards it goes on until each stream's PES stream id is known.
        /// </summary>
        TORBENIX.Basics.Timestamp[] ReadTimestamps(TORBENIX.TS.TSreader reader, TrackDictionary tracks, bool back)
        {
            TORBENIX.Basics.Timestamp pts = null, pcr = null;
            reader.Position = back ? reader.FileSize : reader.FirstSyncByte;
            for (int n = 0; n < 50000; n++)
            {
                if (pts != null && pcr != null && (back || tracks.Values.All(track => track.TrackType >= TrackType.PAT && track.TrackType <= TrackType.PCR || reader.PidPesStreamId.ContainsKey(track.PID))))
                    break;
                TORBENIX.TS.TransportPacket tp = back ? reader.ReadPrevTP() : reader.ReadNextTP();
                if (tp == null)
                    break;
                if (pcr == null && tp.PCR_Flag && tp.PID == pcrPID)
                    pcr = tp.PcrNoCorrection;
                if (pts == null && tp.HasPES && tp.PID == PID)
                    pts = tp.Pes.PTS;
            }
            return new[] { pts, pcr };
        }

        /// <summary>
        /// From the first packets on: an MPEG-2 video's size, aspect ratio and frame rate from its
        /// first sequence header, each AC-3, E-AC-3 and MPEG audio track's format from the first
        /// frame header that a PES packet of it starts with.
        /// </summary>
        void ReadFormats(TORBENIX.TS.TSreader reader)
        {
            List<Track> open = audioTracks.Cast<Track>().Where(track => track is Ac3AudioTrack || track.TrackType == TrackType.MpegAudio).ToList();
            if (TrackType == TrackType.MpegVideo)
                open.Add(this);
            reader.Position = reader.FirstSyncByte;
            for (int n = 0; n < 50000 && open.Count > 0; n++)
            {
                TORBENIX.TS.TransportPacket tp = reader.ReadNextTP();
                if (tp == null)
                    break;
                Track track = open.Find(t => t.PID == tp.PID);
                if (track != null && (track == this || tp.HasPES) && ReadFormat(track, tp))
                    open.Remove(track);
            }
        }

        bool ReadFormat(Track track, TORBENIX.TS.TransportPacket tp)
        {
            if (track is MpegAudioTrack mpeg)
                return mpeg.ReadHeader(tp.TsPacketArray, tp.Pes.PayloadOffset);
            if (track is Ac3AudioTrack ac3)
            {
                TORBENIX.TS.AC3Info info = new TORBENIX.TS.AC3Info(tp);
                TORBENIX.TS.EAC3Info eac3 = new TORBENIX.TS.EAC3Info(tp);
                if (!info.IsAC3 && !eac3.IsEAC3)
                    return false;
                ac3.EAC3 = !info.IsAC3;
                ac3.Ac3ChannelMode = (Ac3AudioTrack.Ac3Mode)(info.IsAC3 ? info.GetAC3Mode : eac3.GetEAC3Mode);
                ac3.Ac3LfMode = (Ac3AudioTrack.LfMode)(info.IsAC3 ? info.GetLfMode : eac3.GetLfMode);
                ac3.Samplingrate = info.IsAC3 ? TORBENIX.TS.AC3Info.GetAC3SamplerateFormated(info.GetAC3Samplerate) : TORBENIX.TS.EAC3Info.GetEAC3SamplerateFormated(eac3.GetEAC3Samplerate);
                ac3.Bitrate = 1000 * (info.IsAC3 ? info.GetBitrate : eac3.GetBitrate);
                return true;
            }
            TORBENIX.TS.Mpeg2VideoInfo video = new TORBENIX.TS.Mpeg2VideoInfo(tp);
            if (!video.IsMpeg2Video)
                return false;
            resolution = new Resolution(video.Width, video.Height);
            ar = (TORBENIX.Basics.AspectRatio)video.GetAspectRatio();
            fps = (TORBENIX.Basics.FramesPerSecond)video.GetFrameRate();
            return true;
        }

        /// <summary>
        /// Whether two tracks are the same recording: the same program and video PID, and spans
        /// from the first PTS over the duration that overlap, as a shorter copy's does.
        /// </summary>
        public static bool AreSame(VideoTrack track1, VideoTrack track2)
        {
            if (track1.firstPts == null || track2.firstPts == null || track1.PID != track2.PID || track1.pmtProgramNr != track2.pmtProgramNr)
                return false;
            // From the first start to the second, between -2^32 and 2^32 ticks (33-bit PTS).
            long distance = ((track2.firstPts.Ticks - track1.firstPts.Ticks) << 31) >> 31;
            double ticksPerSecond = TORBENIX.Basics.Timestamp.TicksPerMillisecond * 1000.0;
            return distance <= track1.duration * ticksPerSecond && -distance <= track2.duration * ticksPerSecond;
        }

        /// <summary>
        /// Cleans the recording's name, or its file name when it has none: underscores become
        /// spaces, runs of white space one space, and the ends are trimmed.
        /// </summary>
        public void FilterName()
        {
            string text = name ?? System.IO.Path.GetFileNameWithoutExtension(filePath) ?? "";
            name = System.Text.RegularExpressions.Regex.Replace(text.Replace('_', ' '), @"\s+", " ").Trim();
        }

        /// <summary>
        /// Writes the track to its .recml file, and its timestamp index, when it has one, to its
        /// .idxml file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void Save()
		{
            DVR.Basics.XmlSerializer.SaveData(this, RecmlPath);
            if (timestampsToPositions != null)
                timestampsToPositions.Save(IdxmlPath);
        }

        /// <summary>
        /// Reads the track of the recording file fileName from its .recml (and .idxml) file; null
        /// when there is no .recml file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static VideoTrack Load(string fileName)
        {
            VideoTrack track = new VideoTrack(fileName);
            if (!System.IO.File.Exists(track.RecmlPath))
                return null;
            track = (VideoTrack)DVR.Basics.XmlSerializer.LoadData(track.RecmlPath, typeof(VideoTrack), null);
            track.FilePath = fileName;
            track.TimestampsToPositions = TimestampToPositionDictionary.Load(track.IdxmlPath);
            return track;
        }

        /// <summary>
        /// Fills the recording's metadata from the track and saves it under the fingerprint, which
        /// is made when the track has none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void SaveRecordingInfoInRecordingMetadata()
        {
            if (fingerPrint == null)
                fingerPrint = RecordingMetadata.CreateFingerPrintForRecml(this);
            if (recordingMetadata == null)
                recordingMetadata = new RecordingMetadata();
            recordingMetadata.FillData(this, System.IO.Path.GetDirectoryName(filePath), recordingMetadata.Medium);
            recordingMetadata.SaveXML(fingerPrint);
        }

		/// <summary>
		/// The bytes that remain of all the recording's files once the cut areas (Start to End,
		/// file positions) are taken out.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public long CalculateTargetFileSizeForAllFiles()
		{
            long target = size;
            foreach (CutArea area in cutList)
                target -= area.Length;
            return Math.Max(target, 0);
        }

        /// <summary>
        /// The video format in force at the end: the format area that starts last, else the
        /// track's own format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public VideoFormatArea GetFinalVideoFormat()
        {
            return formatList.LastArea() ?? new VideoFormatArea(ar, fps, resolution);
        }

        /// <summary>
        /// Size becomes the bytes of the recording's files: its file segments, or its file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public void UpdateFileSize()
		{
            size = 0;
            foreach (string file in fileSegments.Count > 0 ? (System.Collections.IEnumerable)fileSegments : new[] { filePath })
                if (System.IO.File.Exists(file))
                    size += new System.IO.FileInfo(file).Length;
        }

        static byte[] Concat(byte[] first, byte[] second)
        {
            if (first == null || second == null)
                return first ?? second;
            byte[] data = new byte[first.Length + second.Length];
            first.CopyTo(data, 0);
            second.CopyTo(data, first.Length);
            return data;
        }

        #endregion

        #region Interface Implementation: ICloneable

        /// <summary>
        /// Overrides Track.Clone and returns object, so callers cast the result to VideoTrack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public override object Clone()
        {
            VideoTrack track = (VideoTrack)MemberwiseClone();
            track.audioTracks = (AudioTrackList)audioTracks.Clone();
            track.otherTracks = (OtherTrackList)otherTracks.Clone();
            track.fileSegments = new StringCollection();
            foreach (string file in fileSegments)
                track.fileSegments.Add(file);
            track.cutList = (CutList)cutList.Clone();
            track.errorList = (ErrorList)errorList.Clone();
            track.formatList = (VideoFormatList)formatList.Clone();
            track.chapterList = (ChapterList)chapterList.Clone();
            return track;
        }

        #endregion

        #region Properties (instance)

        /// <summary>
        /// With IsNullable false, a null string is left out of the XML entirely rather than written
        /// as an element marked nil. The same holds for every XmlElement member below.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public string Version
        {
            set { version = value; }
            get { return version; }
        }

        [XmlElement(IsNullable = false)]
        public string Name
        {
            set { name = value; }
            get { return name; }
        }

        [XmlElement(IsNullable = false)]
        public string Title
        {
            set { title = value; }
            get { return title; }
        }

        [XmlElement(IsNullable = false)]
        public string Description
        {
            set { description = value; }
            get { return description; }
        }
        
        /// <summary>
        /// Written as a child element named PacketSize. The getter gives default(PacketSize), which
        /// is null if that type is a class and zero if it is an enum or struct.
        /// </summary>
        [XmlElement(IsNullable=false)]
        public PacketSize PacketSize
        {
            get
            {
                return packetSize;
            }
            set
            {
                packetSize = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps this flag out of the stored XML. A loaded track is built through the
        /// empty constructor, so the flag starts as false.
        /// </summary>
        [XmlIgnore]
        public bool UseFakeBdConstrains
        {
            set
            {
                useFakeBdConstrains = value;
            }
            get { return useFakeBdConstrains; }
        }

        /// <summary>
        /// Read-only and XmlIgnore, like ValidNameStrong below; XmlSerializer would already skip a
        /// get-only string property.
        /// </summary>
        [XmlIgnore]
        public string ValidName
        {
            get { return name == null ? null : string.Concat(name.Split(System.IO.Path.GetInvalidFileNameChars())); }
        }

        [XmlIgnore]
        public string ValidNameStrong
        {
            get { return name == null ? null : System.Text.RegularExpressions.Regex.Replace(name, "[^A-Za-z0-9_-]", "_"); }
        }

		/// <summary>
		/// The path is not serialized, so after a load it stays unset until something assigns it.
		/// </summary>
		[XmlIgnore]
		public string FilePath
		{
			set	
			{
			    filePath = value;
			}
			get { return filePath; }
		}

		[XmlIgnore]
		public string FileName
		{
			get { return System.IO.Path.GetFileName(filePath); }
		}

		[XmlIgnore]
		public string FileExtension
		{
            get { return System.IO.Path.GetExtension(filePath); }
		}

        [XmlIgnore]
        public bool IsRenamed
        {
            get { return isRenamed; }
        }

		/// <summary>
		/// Written as a FileSegments array whose items are Segment elements, one per string.
		/// StringCollection works with XmlSerializer because it offers Add and an indexer.
		/// </summary>
		[XmlArrayItem(ElementName="Segment", Type=typeof(String))]
        [XmlArray(IsNullable = false)]
		public StringCollection FileSegments
		{
			set	{ fileSegments = value; }
			get	{ return fileSegments; }
		}

        [XmlElement(IsNullable=false)]
		public bool Scanned
		{
			set	
			{
			    scanned = value;
			}
			get { return scanned; }
		}

		/// <summary>
		/// Long elements can never be null, so PcrPID, PmtPID and PmtProgramNr are always written.
		/// </summary>
		[XmlElement(IsNullable=false)]
		public System.Int64 PcrPID
		{
			set { pcrPID = value; }
			get { return pcrPID; }
		}

        [XmlElement(IsNullable = false)]
        public System.Int64 PmtPID
        {
            set { pmtPID = value; }
            get { return pmtPID; }
        }

        [XmlElement(IsNullable = false)]
        public System.Int64 PmtProgramNr
        {
            set { pmtProgramNr = value; }
            get { return pmtProgramNr; }
        }

        [XmlElement(IsNullable = false)]
        public System.Boolean HasPAT
        {
            set { hasPAT = value; }
            get { return hasPAT; }
        }

		[XmlElement(IsNullable=false)]
		public System.Int64 Size
		{
            set { size = value; }
            get { return size; }
		}

		[XmlElement(IsNullable=false)]
		public System.Int64 SizeIntern
		{
			set { sizeIntern = value; }
			get { return sizeIntern; }
		}

		[XmlElement(IsNullable=false)]
		public System.Int64 FirstSyncByte
		{
			set { firstSyncByte = value; }
			get { return firstSyncByte; }
		}

		[XmlElement(IsNullable=false)]
		public Resolution Resolution
		{
			get { return resolution; }
			set { resolution = value; }
		}

		[XmlElement(IsNullable = false)]
		public TORBENIX.Basics.FramesPerSecond FPS
		{
			set { fps = value; }
			get 
			{
			    return fps;
			}
		}

		[XmlElement(IsNullable = false)]
		public TORBENIX.Basics.AspectRatio AR
		{
			set	{ ar = value; }
            get { return ar; }
		}

		[XmlElement(IsNullable=false)]
		public System.Boolean OnlyGopPts
		{
			set { onlyGopPts = value; }
			get { return onlyGopPts; }
		}

		[XmlElement(IsNullable=false)]
		public System.Int64 KeyFrameInterval
		{
			set { keyFrameInterval = value; }
			get { return keyFrameInterval; }
		}

        [XmlElement(IsNullable = false)]
        public System.Double Duration
		{
			set { duration = value; }
			get { return duration; }
		}

		[XmlElement(IsNullable=false)]
		public System.Boolean IsSourceMissing
		{
			set { isSourceMissing = value; }
			get	{ return isSourceMissing; }
		}

        /// <summary>
        /// Writes a CutList wrapper element containing the list's items, and leaves the wrapper out
        /// when the list is null.
        /// </summary>
        [XmlArray(IsNullable = false)]
        public CutList CutList
		{
			set	{ cutList = value; }
			get { return cutList; }
		}

        [XmlArray(IsNullable = false)]
        public ErrorList ErrorList
		{
			set { errorList = value; }
			get { return errorList; }
		}

        /// <summary>
        /// The array element is named FormatList explicitly, which here matches the property name.
        /// </summary>
        [XmlArray("FormatList", IsNullable = false)]
        public VideoFormatList FormatList
		{
			set	{ formatList = value; }
			get { return formatList; }
		}

        /// <summary>
        /// Each XmlArrayItem lets that type be written and read back under its own element name, so
        /// each audio track type comes back as its own type.
        /// </summary>
        [XmlArrayItem(typeof(AudioTrack))]
        [XmlArrayItem(typeof(Ac3AudioTrack))]
        [XmlArrayItem(typeof(MpegAudioTrack))]
        [XmlArrayItem(typeof(AacAudioTrack))]
        [XmlArrayItem(typeof(DtsAudioTrack))]
        [XmlArray(IsNullable = false)]
        public AudioTrackList AudioTracks
        {
            set
            {
                audioTracks = value;
            }
            get
            {
                return audioTracks;
            }
        }

        /// <summary>
        /// Same pattern for other tracks: OtherTrack, BdSubtitleTrack, SubtitleTrack and
        /// TeletextTrack each get their own element name.
        /// </summary>
        [XmlArrayItem(typeof(OtherTrack))]
        [XmlArrayItem(typeof(BdSubtitleTrack))]
        [XmlArrayItem(typeof(SubtitleTrack))]
        [XmlArrayItem(typeof(TeletextTrack))]
        [XmlArray(IsNullable = false)]
        public OtherTrackList OtherTracks
		{
			set { otherTracks = value; }
            get { return otherTracks; }
		}

        [XmlArray(IsNullable = false)]
        public ChapterList ChapterList
		{
			set	{ chapterList = value; }
			get { return chapterList; }
		}

		/// <summary>
		/// Stored under the element name AutoChapterMode using the enum texts above. The getter
		/// gives None, whose value is 0.
		/// </summary>
		[XmlElement(IsNullable=false)]
		public AutoChapterType AutoChapterMode
		{
            set	
			{
                autoChapterType = value;
            }
			get	{ return autoChapterType; }
		}

        /// <summary>
        /// RecmlPath and IdxmlPath are read-only and XmlIgnore, so they are never part of the XML.
        /// </summary>
        [XmlIgnore]
        public string RecmlPath
        {
            get
            {
                return filePath == null ? null : System.IO.Path.ChangeExtension(filePath, ".recml");
            }
        }

        [XmlIgnore]
        public string IdxmlPath
        {
            get
            {
                return filePath == null ? null : System.IO.Path.ChangeExtension(filePath, ".idxml");
            }
        }

        /// <summary>
        /// Key has a setter but is XmlIgnore, so it is not kept across a save and load.
        /// </summary>
        /// <summary>
        /// Set on import when a recording with the same file segments is already in the project.
        /// </summary>
        [XmlIgnore]
        public bool IsDuplicate { get; set; }

        /// <summary>
        /// Menu chapters and AC-3 audio: included, and set, for this recording (from the project's
        /// settings when it is created).
        /// </summary>
        public bool IncludeMc { get; set; }

        public bool SetMc { get; set; }

        public bool IncludeAc3 { get; set; }

        public bool SetAc3 { get; set; }

        // Read by the support part: the DVD recorder's IFO/BUP files of the recording
        // without the device's encoding (set where a recording comes from a device).
        [XmlIgnore] public System.IO.FileInfo IFOFileWithoutDeviceEncoding { get; set; }

        [XmlIgnore] public System.IO.FileInfo BUPFileWithoutDeviceEncoding { get; set; }

        [XmlIgnore] public System.IO.FileInfo VTS_IFOFileWithoutDeviceEncoding { get; set; }

        [XmlIgnore] public System.IO.FileInfo BUP_VTSFileWithoutDeviceEncoding { get; set; }

        [XmlIgnore]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }
		#endregion

        #region Overrides

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            return name ?? FileName;
        }

        #endregion

        #region Cached Data (not serialized)

        [XmlIgnore]
        public byte[] PatData
		{
			set	{ patData = value; }
			get { return patData; }
		}

        [XmlIgnore]
        public byte[] PmtData
		{
			set { pmtData = value; }
			get { return pmtData; }
        }

        /// <summary>
        /// Read-only byte array beside PatData and PmtData; it is not serialized.
        /// </summary>
        [XmlIgnore]
        public byte[] PatPmtData
        {
            get 
            {
                return Concat(patData, pmtData);
            }
        }

        [XmlIgnore]
        public TimestampToPositionDictionary TimestampsToPositions
        {
            set { timestampsToPositions = value; }
            get { return timestampsToPositions; }
        }

        /// <summary>
        /// Although these sit under the label for data that is not serialized, the four Pts and Pcr
        /// Timestamp properties carry XmlElement and are written to the XML, unlike the XmlIgnore
        /// members around them.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public TORBENIX.Basics.Timestamp FirstPts
        {
            set { firstPts = value; firstPtsInTicks = value == null ? 0 : value.Ticks; }
            get 
            {
                return firstPts;
            }
        }

        [XmlElement(IsNullable = false)]
        public TORBENIX.Basics.Timestamp LastPts
        {
            set { lastPts = value; lastPtsInTicks = value == null ? 0 : value.Ticks; }
            get 
            {
                return lastPts;
            }
        }

        [XmlElement(IsNullable = false)]
        public TORBENIX.Basics.Timestamp FirstPcr
        {
            set { firstPcr = value; firstPcrInTicks = value == null ? 0 : value.Ticks; }
            get { return firstPcr; }
        }

        [XmlElement(IsNullable = false)]
        public TORBENIX.Basics.Timestamp LastPcr
        {
            set { lastPcr = value; lastPcrInTicks = value == null ? 0 : value.Ticks; }
            get { return lastPcr; }
        }

        [XmlIgnore]
        public Dictionary<long, byte> PidPesStreamId
        {
            set { pidPesStreamId = value; }
            get { return pidPesStreamId; }
        }

        [XmlIgnore]
        public Image PreviewImage
        {
            set { previewImage = value; }
            get { return previewImage; }
        }

        /// <summary>
        /// FingerPrint has no attribute, but as a public read-write property it is still serialized
        /// by default, as an element of the same name.
        /// </summary>
        public string FingerPrint
        {
            set { fingerPrint = value; }
            get { return fingerPrint; }
        }

        [XmlIgnore]
        public RecordingMetadata RecordingMetadata
        {
            set { recordingMetadata = value; }
            get { return recordingMetadata; }
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Orders by file path; null sorts first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int CompareTo(object obj)
        {
            return obj is VideoTrack track ? string.Compare(filePath, track.filePath, StringComparison.OrdinalIgnoreCase) : 1;
        }

        /// <summary>
        /// Not part of IComparable, so List.Sort never calls it; it runs only when called directly
        /// or passed as a Comparison delegate. Orders by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareByName(object obj)
        {
            return obj is VideoTrack track ? string.Compare(name, track.name, StringComparison.CurrentCulture) : 1;
        }
        #endregion

	} // class VideoTrack

    /// <summary>
    /// Keys and values are both long. Add throws on a key that is already present, while the
    /// indexer replaces that key's position, so each timestamp maps to exactly one position.
    /// </summary>
    [XmlRoot("TimestampToPositionDictionary")]
    public class TimestampToPositionDictionary : Dictionary<long, long>
    {
        /// <summary>
        /// Writes each pair as an Entry element with Timestamp and Position attributes;
        /// XmlSerializer cannot write a dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(String fileName)
        {
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("TimestampToPositionDictionary");
                foreach (KeyValuePair<long, long> pair in this)
                {
                    writer.WriteStartElement("Entry");
                    writer.WriteAttributeString("Timestamp", XmlConvert.ToString(pair.Key));
                    writer.WriteAttributeString("Position", XmlConvert.ToString(pair.Value));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads what Save wrote; null when the file does not exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimestampToPositionDictionary Load(String fileName)
        {
            if (!System.IO.File.Exists(fileName))
                return null;
            TimestampToPositionDictionary dictionary = new TimestampToPositionDictionary();
            using (XmlReader reader = XmlReader.Create(fileName))
                while (reader.ReadToFollowing("Entry"))
                    dictionary[XmlConvert.ToInt64(reader.GetAttribute("Timestamp"))] = XmlConvert.ToInt64(reader.GetAttribute("Position"));
            return dictionary;
        }

        /// <summary>
        /// Starts empty and uses the default equality comparer for long keys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimestampToPositionDictionary()
        {
        }

    } // class TimestampToPositionDictionary
} // namespace TORBENIX.Projects
