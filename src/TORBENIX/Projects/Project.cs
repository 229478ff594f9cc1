/*
 * Disc project that XmlSerializer reads and writes as the XML root. Name, version, label, disc
 * format, total size and the public flags become elements. Live objects such as the track list,
 * the current recording and the menu are marked XmlIgnore. In the XML those objects are
 * represented by the string arrays VideoTrackFiles, written under VideoTracks, and MenuFiles,
 * written under DiskMenus. A static default name is shared by all projects, and Clone and DeepClone
 * offer two ways to copy one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace TORBENIX.Projects
{
	[XmlRoot]
	public class Project : ICloneable
	{
		/// <summary>
		/// XmlEnum fixes the text written for each value, so renaming an enum member does not
		/// change saved files.
		/// </summary>
		public enum DiscType
		{
			[XmlEnum("DVD")]
			DVD,
			[XmlEnum("AVCHD")]
			AVCHD,
			[XmlEnum("BD")]
			BD
		}

        /// <summary>
        /// Static, so one default name serves every Project in the process, and XmlSerializer never
        /// writes it.
        /// </summary>
        static string defaultProjectName = "New Project";

		string name;
		VideoTrack videoTrack;
        VideoTrackList videoTracks;
        string[] videoTrackFiles;
        string version;
        string label;
        DiscType discFormat;
        /// <summary>
        /// An int, so the largest size this field can hold is 2,147,483,647.
        /// </summary>
        int totalSize;

        bool useLocalRemux;
        bool useCompressVideo;
        bool silent;
        bool writeImage;

        DiskMenus.DiskMenu menu;
        string[] menuFiles;
        DiskMenus.MenuList menus;

        /// <summary>
        /// No public member exposes this field, so it never appears in the serialized project.
        /// </summary>
        bool dirty;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Project() {
			videoTracks = new VideoTrackList();
			menus = new DiskMenus.MenuList();
			name = defaultProjectName;
		}

		/// <summary>
		/// XmlIgnore keeps the track objects out of the XML, and the internal setter means only
		/// this assembly can replace the list.
		/// </summary>
		[XmlIgnore]
		public VideoTrackList VideoTracks {
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return videoTracks; }
			[MethodImpl(MethodImplOptions.NoInlining)]
            internal set { videoTracks = value; }
		}

		[XmlElement]
		public string Name {
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return name; }
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { name = value; }
		}

		/// <summary>
		/// Read-only, so XmlSerializer would skip it anyway; XmlIgnore makes that explicit.
		/// </summary>
		[XmlIgnore]
		public string ValidName {
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return name == null ? null : string.Concat(name.Split(System.IO.Path.GetInvalidFileNameChars())); }
		}

		[XmlElement]
		public string Version {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return version; }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { version = value; }
		}

		[XmlElement]
		public string Label {
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return label; }
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { label = value; }
		}

		/// <summary>
		/// XmlElement with no name writes the element under the property's own spelling,
		/// DiscFromat, so renaming the property changes the element name in saved files.
		/// </summary>
		[XmlElement]
		public DiscType DiscFromat
		{
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return discFormat; }
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { discFormat = value; }
		}

		[XmlElement]
		public bool WriteImage {
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return writeImage; }
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { writeImage = value; }
		}

		[XmlElement]
        public int TotalSize
        {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return totalSize; }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { totalSize = value; }
        }

		/// <summary>
		/// This property has no XmlElement attribute, but XmlSerializer still writes every public
		/// read/write property by default, so UseLocalRemux, UseCompress and Silent appear in the
		/// XML under their property names.
		/// </summary>
		public bool UseLocalRemux
		{
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return useLocalRemux; }
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { useLocalRemux = value; }
		}


		public bool UseCompress
		{
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return useCompressVideo; }
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { useCompressVideo = value; }
		}

		public bool Silent {
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return silent; }
			[DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { silent = value; }
		}

		// Helper for XMLserializer
		[XmlArray("VideoTracks")]
		public string[] VideoTrackFiles {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return videoTracks.ConvertAll(track => track.FilePath).ToArray(); }
            // XmlSerializer builds a new array on load and assigns it through this setter, so the
            // setter must stay public for loading to work.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { videoTrackFiles = value; }
		}

		[XmlIgnore]
		public VideoTrack Recording {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return videoTrack; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { videoTrack = value; }
		}

        /// <summary>
        /// Static members are ignored by XmlSerializer, so this value never appears in a project
        /// file.
        /// </summary>
        public static string DefaultProjectName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return defaultProjectName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { defaultProjectName = value; }
        }

		[XmlIgnore]
		public DiskMenus.DiskMenu Menu {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return menu; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { menu = value; }
		}

		/// <summary>
		/// A method rather than a property, so XmlSerializer never sees the menu list; the matching
		/// set method is internal, which limits replacement to this assembly.
		/// </summary>
		[DebuggerStepThrough]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DiskMenus.MenuList GetDiskMenus() {
			return menus;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetDiskMenus(DiskMenus.MenuList value) {
			menus = value;
		}

		// Helper for XMLSerializer
		[XmlArray("DiskMenus")]
		public string[] MenuFiles {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return menus.ConvertAll(m => System.IO.Path.GetFileName(m.XmlPath)).ToArray(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { menuFiles = value; }
		}

		/// <summary>
		/// Options that new recordings take over.
		/// </summary>
		public ProjectSettings Settings { get; set; } = new ProjectSettings();

		/// <summary>
		/// Output profile: the order of the recordings.
		/// </summary>
		public ProjectProfile Profile { get; set; } = new ProjectProfile();

		// Read by the support part: the project's .prj file, and where the device product
		// keeps a project's database (this program keeps none: on the local disk).
		public System.IO.FileInfo File => new System.IO.FileInfo(DVR.Basics.Paths.GetProjectFile(Name));

		[XmlIgnore] public string Language { get; set; } = System.Globalization.CultureInfo.CurrentUICulture.Name;

		[XmlIgnore] public TORBENIX.Database.Location DatabaseLocation { get; set; }

		[XmlIgnore] public TORBENIX.Database.Location KeyboardLocation { get; set; }

		[XmlIgnore] public string MasterIP { get; set; } = "127.0.0.1";

		/// <summary>
		/// The project's folder, which holds its .prj: ProjectRoot\Name.
		/// </summary>
		public string BaseFolder => System.IO.Path.Combine(DVR.Basics.Paths.ProjectRoot, name);

		/// <summary>
		/// Frames per second of the current recording, else of the first; 25 without one.
		/// </summary>
		public double GlobalFps => FrameRates[(int)((videoTrack ?? (videoTracks.Count > 0 ? videoTracks[0] : null))?.FPS ?? TORBENIX.Basics.FramesPerSecond.Unknown)];

		static readonly double[] FrameRates = { 25, 23.976, 24, 25, 29.97, 30, 50, 59.94, 60 };

		/// <summary>
		/// The menu layouts registered with the project (LayoutManager).
		/// </summary>
		[XmlArray("ProjectMenus")]
		public List<ProjectMenu> ProjectMenus { get; set; } = new List<ProjectMenu>();

		public void AppendProjectMenu(ProjectMenu menu) {
			ProjectMenus.Add(menu);
		}

		/// <summary>
		/// The video bitrate (kbps) the disc is made with; 0 for the one that best fills it (MediaInfo).
		/// </summary>
		public int GlobalVideoBitrate { get; set; }

		public ProjectConfiguration.Mpeg2Coders Mpeg2Coder { get; set; }

		public PreviewOptions PreviewOptions { get; set; } = new PreviewOptions();

		/// <summary>
		/// After loading: turns VideoTrackFiles back into VideoTracks, each read from its .recml
		/// (VideoTrack.Load), and MenuFiles into menus (DiskMenus.DiskMenu.Load). A recording whose
		/// .recml cannot be read is taken from its file, and parsed when parse is set.
		/// </summary>
		public Project RebuildProject(bool parse) {
			videoTracks = new VideoTrackList();
			foreach (string file in videoTrackFiles ?? new string[0]) {
				VideoTrack track = VideoTrack.Load(file);
				if (track == null) {
					track = new VideoTrack(file);
					if (parse)
						track.ParseProperties();
				}
				videoTracks.Add(track);
			}
			menus = new DiskMenus.MenuList();
			foreach (string file in menuFiles ?? new string[0]) {
				DiskMenus.DiskMenu diskMenu = DiskMenus.DiskMenu.Load(name, file);
				if (diskMenu != null)
					menus.Add(diskMenu);
			}
			return this;
		}

		#region ICloneable Members
		/// <summary>
		/// Returns object, so callers cast the result to Project; DeepClone gives a second copy path
		/// with the same signature.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            return MemberwiseClone();
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object DeepClone()
        {
            Project project = (Project)MemberwiseClone();
            project.videoTracks = (VideoTrackList)videoTracks.Clone();
            project.menus = (DiskMenus.MenuList)menus.Clone();
            project.ProjectMenus = new List<ProjectMenu>(ProjectMenus);
            int index = videoTracks.IndexOf(videoTrack);
            project.videoTrack = index < 0 ? null : project.videoTracks[index];
            index = menus.IndexOf(menu);
            project.menu = index < 0 ? null : project.menus[index];
            return project;
        }
	}
}
