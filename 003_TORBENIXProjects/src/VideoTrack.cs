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
        private PacketSize packetSize;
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

		#endregion

        #region Init (instance)

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor to create instances when
		/// reading.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public VideoTrack()
		{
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
        /// Takes one Timestamp and returns another. As shown, it returns null for every input, so
        /// callers must check the result before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public TORBENIX.Basics.Timestamp CalcToNettoTimes(TORBENIX.Basics.Timestamp time)
        {
            return null;
        }

        /// <summary>
        /// Reads the recording's streams into this track (issue P04).
        /// </summary>
        public void ParseProperties()
        {
        }

        /// <summary>
        /// Whether two tracks are the same recording (issue P04).
        /// </summary>
        public static bool AreSame(VideoTrack track1, VideoTrack track2)
        {
            return false;
        }

        /// <summary>
        /// Cleans the recording's name (issue P04).
        /// </summary>
        public void FilterName()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)] public void Save()
		{
        }

        /// <summary>
        /// Static entry point that reads a track given a file name. The shown body returns null, so
        /// a caller has to test the result before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static VideoTrack Load(string fileName)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] public void SaveRecodingInfoInRecordingMetadata()
        {
        }

		/// <summary>
		/// Returns a long byte count; the shown body gives 0 for every track.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public long CalculateTargetFileSizeForAllFiles()
		{
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] public VideoFormatArea GetFinalVideoFormat()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] public void UpdateFileSize()
		{
        }

        #endregion

        #region Interface Implementation: ICloneable

        /// <summary>
        /// Overrides Track.Clone and returns object, so callers cast the result to VideoTrack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public override object Clone()
        {
            return null;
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
            set { }
            get { return null; }
        }

        [XmlElement(IsNullable = false)]
        public string Name
        {
            set { }
            get { return null; }
        }

        [XmlElement(IsNullable = false)]
        public string Title
        {
            set { }
            get { return null; }
        }

        [XmlElement(IsNullable = false)]
        public string Description
        {
            set { }
            get { return null; }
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
                return default(PacketSize);
            }
            set
            {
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
            }
            get { return false; }
        }

        /// <summary>
        /// Read-only and XmlIgnore, like ValidNameStrong below; XmlSerializer would already skip a
        /// get-only string property.
        /// </summary>
        [XmlIgnore]
        public string ValidName
        {
            get { return null; }
        }

        [XmlIgnore]
        public string ValidNameStrong
        {
            get { return null; }
        }

		/// <summary>
		/// The path is not serialized, so after a load it stays unset until something assigns it.
		/// </summary>
		[XmlIgnore]
		public string FilePath
		{
			set	
			{
			}
			get { return null; }
		}

		[XmlIgnore]
		public string FileName
		{
			get { return null; }
		}

		[XmlIgnore]
		public string FileExtension
		{
            get { return null; }
		}

        [XmlIgnore]
        public bool IsRenamed
        {
            get { return false; }
        }

		/// <summary>
		/// Written as a FileSegments array whose items are Segment elements, one per string.
		/// StringCollection works with XmlSerializer because it offers Add and an indexer.
		/// </summary>
		[XmlArrayItem(ElementName="Segment", Type=typeof(String))]
        [XmlArray(IsNullable = false)]
		public StringCollection FileSegments
		{
			set	{ }
			get	{ return null; }
		}

        [XmlElement(IsNullable=false)]
		public bool Scanned
		{
			set	
			{
			}
			get { return false; }
		}

		/// <summary>
		/// Long elements can never be null, so PcrPID, PmtPID and PmtProgramNr are always written.
		/// </summary>
		[XmlElement(IsNullable=false)]
		public System.Int64 PcrPID
		{
			set { }
			get { return 0; }
		}

        [XmlElement(IsNullable = false)]
        public System.Int64 PmtPID
        {
            set { }
            get { return 0; }
        }

        [XmlElement(IsNullable = false)]
        public System.Int64 PmtProgramNr
        {
            set { }
            get { return 0; }
        }

        [XmlElement(IsNullable = false)]
        public System.Boolean HasPAT
        {
            set { }
            get { return false; }
        }

		[XmlElement(IsNullable=false)]
		public System.Int64 Size
		{
            set { }
            get { return 0; }
		}

		[XmlElement(IsNullable=false)]
		public System.Int64 SizeIntern
		{
			set { }
			get { return 0; }
		}

		[XmlElement(IsNullable=false)]
		public System.Int64 FirstSyncByte
		{
			set { }
			get { return 0; }
		}

		[XmlElement(IsNullable=false)]
		public Resolution Resolution
		{
			get { return null; }
			set { }
		}

		[XmlElement(IsNullable = false)]
		public TORBENIX.Basics.FramesPerSecond FPS
		{
			set { }
			get 
			{
				return default(TORBENIX.Basics.FramesPerSecond); 
			}
		}

		[XmlElement(IsNullable = false)]
		public TORBENIX.Basics.AspectRatio AR
		{
			set	{ }
            get { return default(TORBENIX.Basics.AspectRatio); }
		}

		[XmlElement(IsNullable=false)]
		public System.Boolean OnlyGopPts
		{
			set { }
			get { return false; }
		}

		[XmlElement(IsNullable=false)]
		public System.Int64 KeyFrameInterval
		{
			set { }
			get { return 0; }
		}

        [XmlElement(IsNullable = false)]
        public System.Double Duration
		{
			set { }
			get { return 0; }
		}

		[XmlElement(IsNullable=false)]
		public System.Boolean IsSourceMissing
		{
			set { }
			get	{ return false; }
		}

        /// <summary>
        /// Writes a CutList wrapper element containing the list's items, and leaves the wrapper out
        /// when the list is null.
        /// </summary>
        [XmlArray(IsNullable = false)]
        public CutList CutList
		{
			set	{ }
			get { return null; }
		}

        [XmlArray(IsNullable = false)]
        public ErrorList ErrorList
		{
			set { }
			get { return null; }
		}

        /// <summary>
        /// The array element is named FormatList explicitly, which here matches the property name.
        /// </summary>
        [XmlArray("FormatList", IsNullable = false)]
        public VideoFormatList FormatList
		{
			set	{ }
			get { return null; }
		}

        /// <summary>
        /// Each XmlArrayItem lets that type be written and read back under its own element name, so
        /// Ac3AudioTrack and MpegAudioTrack entries come back as their own types. An item of any
        /// unlisted derived type makes XmlSerializer throw.
        /// </summary>
        [XmlArrayItem(typeof(Ac3AudioTrack))]
        [XmlArrayItem(typeof(MpegAudioTrack))]
        [XmlArray(IsNullable = false)]
        public AudioTrackList AudioTracks
        {
            set
            {
            }
            get
            {
                return null;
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
			set { }
            get { return null; }
		}

        [XmlArray(IsNullable = false)]
        public ChapterList ChapterList
		{
			set	{ }
			get { return null; }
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
			}
			get	{ return AutoChapterType.None; }
		}

        /// <summary>
        /// RecmlPath and IdxmlPath are read-only and XmlIgnore, so they are never part of the XML.
        /// </summary>
        [XmlIgnore]
        public string RecmlPath
        {
            get
            {
                return null;
            }
        }

        [XmlIgnore]
        public string IdxmlPath
        {
            get
            {
                return null;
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

        [XmlIgnore]
        public string Key
        {
            get { return null; }
            set { }
        }
		#endregion

        #region Overrides

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            return null;
        }

        #endregion

        #region Cached Data (not serialized)

        [XmlIgnore]
        public byte[] PatData
		{
			set	{ }
			get { return null; }
		}

        [XmlIgnore]
        public byte[] PmtData
		{
			set { }
			get { return null; }
        }

        /// <summary>
        /// Read-only byte array beside PatData and PmtData; it is not serialized.
        /// </summary>
        [XmlIgnore]
        public byte[] PatPmtData
        {
            get 
            {
                return null;
            }
        }

        [XmlIgnore]
        public TimestampToPositionDictionary TimestampsToPositions
        {
            set { }
            get { return null; }
        }

        /// <summary>
        /// Although these sit under the label for data that is not serialized, the four Pts and Pcr
        /// Timestamp properties carry XmlElement and are written to the XML, unlike the XmlIgnore
        /// members around them.
        /// </summary>
        [XmlElement(IsNullable = false)]
        public TORBENIX.Basics.Timestamp FirstPts
        {
            set { }
            get 
            { 
                return null; 
            }
        }

        [XmlElement(IsNullable = false)]
        public TORBENIX.Basics.Timestamp LastPts
        {
            set { }
            get 
            { 
                return null; 
            }
        }

        [XmlElement(IsNullable = false)]
        public TORBENIX.Basics.Timestamp FirstPcr
        {
            set { }
            get { return null; }
        }

        [XmlElement(IsNullable = false)]
        public TORBENIX.Basics.Timestamp LastPcr
        {
            set { }
            get { return null; }
        }

        [XmlIgnore]
        public Dictionary<long, byte> PidPesStreamId
        {
            set { }
            get { return null; }
        }

        [XmlIgnore]
        public Image PreviewImage
        {
            set { }
            get { return null; }
        }

        /// <summary>
        /// FingerPrint has no attribute, but as a public read-write property it is still serialized
        /// by default, as an element of the same name.
        /// </summary>
        public string FingerPrint
        {
            set { }
            get { return null; }
        }

        [XmlIgnore]
        public RecordingMetadata RecordingMetadata
        {
            set { }
            get { return null; }
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Returns 0 for any argument, so List.Sort treats all tracks as equal. Sort is not stable,
        /// so the order of tracks after sorting is not guaranteed to stay as before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(object obj)
        {
            return 0;
        }

        /// <summary>
        /// Not part of IComparable, so List.Sort never calls it; it runs only when called directly
        /// or passed as a Comparison delegate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo2(object obj)
        {
            return 0;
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
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save(String fileName)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TimestampToPositionDictionary Load(String fileName)
        {
            return null;
        }

        /// <summary>
        /// Starts empty and uses the default equality comparer for long keys.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimestampToPositionDictionary()
        {
        }

    } // class TimestampToPositionDictionary
} // namespace DVR.Projects
