using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Xml.Serialization;
using DVR.Basics;
using TORBENIX.Basics;
using System.ComponentModel;
using System.Xml.Schema;
using System.Drawing.Design;
using System.Xml;
using System.IO;
using TORBENIX.Projects.DiskMenus;
using OBTARIX.Gui;
using TORBENIX.Projects.DiskConfiguration;

namespace TORBENIX.Projects.DiskMenus
{
    /// <summary>
    /// Disk menu base class
    /// </summary>
    [XmlRoot()]
    public class DiskMenu : ICloneable, IXmlSerializable
    {
        /// <summary>
        /// Per-language menu names behind LayoutNameItems.
        /// </summary>
        List<LanguageItem> diskMenuNameItems;

        string name;
        string key;
        
        /// <summary>
        /// Image and file name are held apart: BackgroundImageFile is written as the XML attribute
        /// "BackgroundImage", while the Image itself is XmlIgnore.
        /// </summary>
        Image backgroundImage;
        string backgroundImageFile;

        Image preview;
        AspectRatio ar;
        Size size;
        /// <summary>
        /// Backing field for FocusColor, the colour of the element with focus.
        /// </summary>
        Color focusColor;
        string audioFile;
        /// <summary>
        /// Length is kept as a string; it is only set through SetAudioLength, since AudioLength has
        /// no setter.
        /// </summary>
        string audioLength;
        
        /// <summary>
        /// Backing field for JumpBack.
        /// </summary>
        bool jumpEnabled;
        ElementList items;
        List<MenuTrack> pages = new List<MenuTrack>();
        MenuSettings settings = new MenuSettings();

        /// <summary>
        /// Constructor
        /// </summary>
        public DiskMenu()
        {
            diskMenuNameItems = new List<LanguageItem>();
            items = new ElementList();
            key = Guid.NewGuid().ToString();
        }

        #region Public Properties

        /// <summary>
        /// Menu Name
        /// </summary>
        
         [Browsable(false)]
        public List<LanguageItem> LayoutNameItems
        {
            get { return diskMenuNameItems; }
            set { diskMenuNameItems = value; }
        }

        /// <summary>
        /// Menu Name
        /// </summary>
        [Browsable(false)]
        [XmlAttribute()]
        public string Name 
        {
            get 
            {
                return name;
            }
            set 
            {
                name = value;
            } 
        }

        /// <summary>
        /// Name without illegal characters
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public String ValidName
        {
            [DebuggerStepThrough]
            get
            {
                return name == null ? null : string.Concat(name.Split(Path.GetInvalidFileNameChars()));
            }
        }

        /// <summary>
        /// Working directory
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public String WorkingFolder
        {
            get { return Path.Combine(Paths.ProjectPath, MenusFolder, ValidName); }
        }

        /// <summary>
        /// Source xml path
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public String XmlPath
        {
            get
            { return Path.Combine(WorkingFolder, ValidName + ".xml"); }
        }

        /// <summary>
        /// Unique identifier
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        /// <summary>
        /// Preview image without background
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public Image PreviewImage
        {
            get { return preview; }
            set { preview = value; }
        }

        /// <summary>Filename of background image</summary>
        [Browsable(false)]
        [XmlAttribute("BackgroundImage")]
        public string BackgroundImageFile
        {
            get 
            {
                return backgroundImageFile;
            }
            set 
            {
                backgroundImageFile = value;
            }
        }

        /// <summary>Background image</summary>
        [CustomDisplayName("ATT_CDN_BACKGROUND_IMAGE")]
        [Browsable(true)]
        [XmlIgnore()]
        [CustomDescription("ATT_CD_BACKGROUND_IMAGE")]
        public Image BackgroundImage
        {
            get { return backgroundImage; }
            set
            {
                backgroundImage = value;
            }
        }

        /// <summary>
        /// Menu format
        /// </summary>
        [CustomDisplayName("ATT_CDN_ASPECT_RATIO")]
        [Browsable(true)]
        [XmlAttribute()]
        [CustomDescription("ATT_CD_ASPECT_RATIO")]
        public AspectRatio AspectRatio
        {
            get { return ar; }
            set { ar = value; }
        }
        
        /// <summary>Width and height of background image</summary>
        [Browsable(false)]
        [XmlElement()]
        public Size Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Color for focus element
        /// </summary>
        [CustomDisplayName("ATT_CDN_FOCUS_COLOR")]
        [CustomDescription("ATT_CD_FOCUS_COLOR")]
        [XmlAttribute()]
        [Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
        [Browsable(true)]
        public Color FocusColor
        {
            get { return focusColor; }
            set { focusColor = value; }
        }

        /// <summary>
        /// Menu track audio filename
        /// </summary>
        [CustomDisplayName("ATT_CDN_AUDIO_FILE")]
        [Browsable(true)]
        [XmlAttribute()]
        [CustomDescription("ATT_CD_AUDIO_FILE")]
        public string AudioFile
        {
            get { return audioFile; }
            set
            {
                audioFile = value;
            }
        }

        /// <summary>
        /// Menu track audio length
        /// </summary>
        [CustomDisplayName("ATT_CDN_AUDIO_LENGTH")]
        [Browsable(true)]
        [XmlAttribute()]
        [CustomDescription("ATT_CD_AUDIO_LENGTH")]
        public string AudioLength
        {
            // Read-only here; the setter is absent so the property grid shows it without editing.
            get { return audioLength; }
        }

        public void SetAudioLength(string length)
        {
            audioLength = length;
        }

        /// <summary>
        /// Chapters will be linked in circuit
        /// </summary>
        [CustomDisplayName("ATT_CDN_JUMP_BACK")]
        [CustomDescription("ATT_CD_JUMP_BACK")]
        [XmlAttribute()]
        [Browsable(true)]
        public bool JumpBack
        {
            get { return jumpEnabled; }
            set { jumpEnabled = value; }
        }

        /// <summary>
        /// List of elements
        /// </summary>
        [Browsable(false)]
        [XmlArray("Elements")]
        [XmlArrayItem(Type = typeof(TextElement))]
        [XmlArrayItem(Type = typeof(ImageElement))]
        [XmlArrayItem(Type = typeof(CoverElement))]
        [XmlArrayItem(Type = typeof(Element))]
        [XmlArrayItem(Type = typeof(ButtonElement))]
        public ElementList Elements
        {
            // All element subtypes listed in XmlArrayItem can appear under "Elements", each written
            // under its type's name.
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// The pages of a laid-out menu (LayoutManager), each with its buttons and labels.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public List<MenuTrack> MenuList
        {
            get { return pages; }
        }

        /// <summary>
        /// The layout's disc type and grid.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public MenuSettings Settings
        {
            get { return settings; }
        }

        #endregion

        #region ICloneable Members

        public DiskMenu Clone()
        {
            DiskMenu copy = (DiskMenu)MemberwiseClone();
            copy.pages = pages.ConvertAll(page => page.Clone());
            copy.diskMenuNameItems = diskMenuNameItems.ConvertAll(item => new LanguageItem(item.Language, item.Text));
            copy.backgroundImage = (Image)backgroundImage?.Clone();
            copy.preview = (Image)preview?.Clone();
            copy.items = (ElementList)items.Clone();
            copy.LinkAllElements();
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

        #endregion

        #region Public methods

        public static DiskMenu Load(string projectName, string fileName)
        {
            // The menu's folder is named like its file: Projects\<project>\Menus\<menu>\<menu>.xml.
            string folder = Path.Combine(Paths.ProjectRoot, projectName, MenusFolder, Path.GetFileNameWithoutExtension(fileName));
            string file = Path.Combine(folder, fileName);
            if (!File.Exists(file))
                return null;
            DiskMenu menu;
            using (FileStream stream = File.OpenRead(file))
                menu = Read(stream);
            menu.LinkAllElements();
            return menu.GenerateElementPreviewImages(menu, menu.ar.ToString());
        }

        public void LinkAllElements()
        {
            foreach (Element element in items)
            {
                element.Menu = this;
                if (element is ButtonElement button && button.Link == null)
                    button.Link = new Link();
            }
        }

        public void Save()
        {
            GenerateElementPreviewImages(this, ar.ToString());
            SaveTo(WorkingFolder);
        }

        /// <summary>
        /// Writes the menu XML (ValidName.xml) into the folder, with the background image beside it.
        /// </summary>
        void SaveTo(string folder)
        {
            Directory.CreateDirectory(folder);
            using (FileStream stream = new FileStream(Path.Combine(folder, ValidName + ".xml"), FileMode.Create))
                Write(stream);
        }

        /// <summary>
        /// Writes the menu XML to the stream; into a file, the background image goes beside it as
        /// Background.png.
        /// </summary>
        public void Write(Stream stream)
        {
            string folder = Folder(stream);
            if (backgroundImage != null && folder != null)
            {
                backgroundImageFile = BackgroundFile;
                backgroundImage.Save(Path.Combine(folder, backgroundImageFile), ImageFormat.Png);
            }
            XmlTextWriterFormattedNoDeclaration writer = new XmlTextWriterFormattedNoDeclaration(new StreamWriter(stream)) { Formatting = Formatting.Indented };
            new System.Xml.Serialization.XmlSerializer(typeof(DiskMenu)).Serialize(writer, this);
            writer.Flush();
        }

        /// <summary>
        /// A menu read from its XML; from a file, with the background image beside it.
        /// </summary>
        public static DiskMenu Read(Stream stream)
        {
            DiskMenu menu = (DiskMenu)new System.Xml.Serialization.XmlSerializer(typeof(DiskMenu)).Deserialize(stream);
            string folder = Folder(stream);
            if (folder != null && menu.backgroundImageFile != null && File.Exists(Path.Combine(folder, menu.backgroundImageFile)))
                menu.backgroundImage = LoadImage(Path.Combine(folder, menu.backgroundImageFile));
            return menu;
        }

        /// <summary>The folder of a file stream (its name may be written with backslashes), else null.</summary>
        static string Folder(Stream stream)
        {
            return stream is FileStream file ? Path.GetDirectoryName(file.Name.Replace('\\', Path.DirectorySeparatorChar)) : null;
        }

        internal DiskMenu GenerateElementPreviewImages(DiskMenu menu, string ar)
        {
            // The elements drawn on a transparent picture of the menu's size: images in their
            // stretch mode, texts in their font, colour and alignment.
            menu.preview = menu.size.IsEmpty ? null : new Bitmap(menu.size.Width, menu.size.Height, PixelFormat.Format32bppArgb);
            if (menu.preview == null)
                return menu;
            using (Graphics g = Graphics.FromImage(menu.preview))
                foreach (Element element in menu.items)
                {
                    Rectangle r = element.Bounds;
                    g.SetClip(r);
                    if (element is ImageElement image && image.Image != null)
                    {
                        float sx = r.Width / (float)image.Image.Width, sy = r.Height / (float)image.Image.Height;
                        float scale = image.StretchMode == ImageStretchMode.FitAll ? Math.Min(sx, sy) : Math.Max(sx, sy);
                        Size s = image.StretchMode == ImageStretchMode.Stretch ? r.Size : new Size((int)(image.Image.Width * scale), (int)(image.Image.Height * scale));
                        g.DrawImage(image.Image, r.X + (r.Width - s.Width) / 2, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height);
                    }
                    else if (element is TextElement text && text.Text != null && text.Font != null)
                        using (Brush brush = new SolidBrush(text.TextColor))
                        using (StringFormat format = new StringFormat { Alignment = text.Alignment, LineAlignment = text.LineAlignment })
                            g.DrawString(text.Text, text.Font, brush, r, format);
                }
            return menu;
        }
        

        /// <summary>
        /// Save project as project template
        /// </summary>
        public void SaveAsTemplate(string name)
        {
            DiskMenu template = Clone();
            template.name = name;
            template.SaveTo(Path.Combine(TemplateRoot, template.ValidName));
        }

        /// <summary>
        /// Menu templates: one folder each under the program's data folder, beside the projects.
        /// </summary>
        public static string TemplateRoot
        {
            get { return Path.Combine(Path.GetDirectoryName(Paths.ProjectRoot), "Templates"); }
        }

        /// <summary>
        /// True, if subtitle and audio has been selected
        /// </summary>
        public bool AllMenuDependencyAvailable()
        {
            // Each button linked to an audio or subtitle stream needs that stream in the project.
            foreach (ButtonElement button in items.OfType<ButtonElement>())
                if ((button.LinkedType == LinkType.Audio || button.LinkedType == LinkType.Subtitle)
                    && (button.LinkedTarget < 0 || button.LinkedTarget >= Link.TargetNames(button.LinkedType).Count))
                    return false;
            return true;
        }

        /// <summary>
        /// A new menu of the DVD frame, to be laid out.
        /// </summary>
        public static DiskMenu Create()
        {
            return new DiskMenu { size = DiskConfig.Frame };
        }

        /// <summary>
        /// Lays the menu out as one page of x columns and y rows of buttons, each with a thumbnail
        /// and, below it, its label area.
        /// </summary>
        public DiskMenu SetLayout(int x, int y, LayoutType type)
        {
            DiskConfig conf = new DiskConfig(new ProgramSetting());
            MenuTrack page = new MenuTrack(0, 0, conf) { TracksPerMenu = x * y };
            page.SetTracksSmall(x, y);
            page.SetTracksLargeThumbsLbl(0.3, 0.3, 0.03, 0.75, conf);
            page.SetTracksLargeThumbs(0.3, 0.3, 0.03, conf);
            pages = new List<MenuTrack> { page };
            settings = new MenuSettings { ChaptersX = x, ChaptersY = y };
            return this;
        }

        /// <summary>
        /// Sets the label level of every page (0 no menu, 1 small, 2 large, 3 only buttons): with
        /// 1 and 2 each button gets a label in its label area, otherwise none.
        /// </summary>
        public DiskMenu SetLabelLevel(int level)
        {
            foreach (MenuTrack page in pages)
            {
                page.LabelLevel = level;
                foreach (DiskTrack track in page.TrackList)
                    track.DldMenuTrack = level == 1 || level == 2 ? new DiskTrack(track.ID, track.TrackLabel, DvrTrackType.Dld) : null;
            }
            return this;
        }

        /// <summary>
        /// Every button of every page shows the picture in the file, fitted to its area.
        /// </summary>
        public void ChangeTrackThumbnailImage(string imageFile)
        {
            SetThumbnails(LoadImage(imageFile));
        }

        /// <summary>
        /// As ChangeTrackThumbnailImage when the file can be read; otherwise every button gets a
        /// blank thumbnail.
        /// </summary>
        public void ChangeTrackThumbnailImageFromOk(string imageFile)
        {
            SetThumbnails(File.Exists(imageFile) ? LoadImage(imageFile) : null);
        }

        void SetThumbnails(Image image)
        {
            foreach (DiskTrack track in pages.SelectMany(page => page.TrackList).Where(track => !track.Bounds.Size.IsEmpty))
                track.ChangeTrackThumbnailImage(image == null ? new Bitmap(track.Bounds.Width, track.Bounds.Height) : new Bitmap(image, track.Bounds.Size));
        }

        #endregion

        /// <summary>
        /// Copies a bitmap and converts unknown pixelformat to Format32bppArgb
        /// </summary>
        /// <param name="source">Source bitmap</param>
        /// <returns>Copy of source bitmap</returns>
        public static Image CopyBitmap32(Image source)
        {
            return CopyBitmap(source, PixelFormat.Format32bppArgb);
        }

        /// <summary>
        /// Copies a bitmap and converts unknown pixelformat to Format24bppRgb
        /// </summary>
        /// <param name="source">Source bitmap</param>
        /// <returns>Copy of source bitmap</returns>
        public static Image CopyBitmap(Image source)
        {
            return CopyBitmap(source, PixelFormat.Format24bppRgb);
        }

        static Image CopyBitmap(Image source, PixelFormat format)
        {
            if (source == null)
                return null;
            Bitmap copy = new Bitmap(source.Width, source.Height, format);
            using (Graphics g = Graphics.FromImage(copy))
                g.DrawImage(source, 0, 0, source.Width, source.Height);
            return copy;
        }

        /// <summary>
        /// A copy of the picture in the file, leaving the file free.
        /// </summary>
        internal static Image LoadImage(string file)
        {
            using (Image image = Image.FromFile(file))
                return CopyBitmap32(image);
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            // IXmlSerializable expects null here.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            name = ReadValue(reader, "Name", name);
            backgroundImageFile = ReadValue(reader, "BackgroundImage", backgroundImageFile);
            ar = ReadValue(reader, "AspectRatio", ar);
            focusColor = ReadValue(reader, "FocusColor", focusColor);
            audioFile = ReadValue(reader, "AudioFile", audioFile);
            audioLength = ReadValue(reader, "AudioLength", audioLength);
            jumpEnabled = ReadValue(reader, "JumpBack", jumpEnabled);
            diskMenuNameItems = new List<LanguageItem>();
            items = new ElementList();
            pages = new List<MenuTrack>();
            settings = new MenuSettings();
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (empty)
                return;
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                string list = reader.Name;
                if (list == "Size")
                    size = FromText(reader.ReadElementContentAsString(), size);
                else if (list == "Settings")
                {
                    settings = new MenuSettings { DiskType = ReadValue(reader, "DiskType", settings.DiskType), ChaptersX = ReadValue(reader, "ChaptersX", 0), ChaptersY = ReadValue(reader, "ChaptersY", 0) };
                    reader.Skip();
                }
                else if (list == "MenuList")
                    pages = (List<MenuTrack>)PagesSerializer.Deserialize(reader);
                else if (reader.IsEmptyElement || (list != "Elements" && list != "LayoutNameItems"))
                    reader.Skip();
                else
                {
                    reader.ReadStartElement();
                    while (reader.MoveToContent() == XmlNodeType.Element)
                        if (list == "LayoutNameItems")
                            diskMenuNameItems.Add(new LanguageItem(reader.GetAttribute("Lang"), reader.ReadElementContentAsString()));
                        else
                        {
                            // The element's name is its type, one of those the XmlArrayItem marks list.
                            string type = reader.Name;
                            Element element = (Element)Activator.CreateInstance(typeof(DiskMenu).GetProperty("Elements")
                                .GetCustomAttributes(typeof(XmlArrayItemAttribute), false).Cast<XmlArrayItemAttribute>().First(item => item.Type.Name == type).Type);
                            element.ReadXml(reader);
                            items.Add(element);
                        }
                    reader.ReadEndElement();
                }
            }
            reader.ReadEndElement();
            LinkAllElements();
        }

        public void WriteXml(XmlWriter writer)
        {
            WriteValue(writer, "Name", name);
            WriteValue(writer, "BackgroundImage", backgroundImageFile);
            WriteValue(writer, "AspectRatio", ar);
            WriteValue(writer, "FocusColor", focusColor);
            WriteValue(writer, "AudioFile", audioFile);
            WriteValue(writer, "AudioLength", audioLength);
            WriteValue(writer, "JumpBack", jumpEnabled);
            writer.WriteStartElement("LayoutNameItems");
            foreach (LanguageItem item in diskMenuNameItems)
            {
                writer.WriteStartElement("LanguageItem");
                WriteValue(writer, "Lang", item.Language);
                writer.WriteString(item.Text);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteElementString("Size", ToText(size));
            writer.WriteStartElement("Elements");
            foreach (Element element in items)
            {
                writer.WriteStartElement(element.GetType().Name);
                element.WriteXml(writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            if (pages.Count == 0)
                return;
            writer.WriteStartElement("Settings");
            WriteValue(writer, "DiskType", settings.DiskType);
            WriteValue(writer, "ChaptersX", settings.ChaptersX);
            WriteValue(writer, "ChaptersY", settings.ChaptersY);
            writer.WriteEndElement();
            PagesSerializer.Serialize(writer, pages, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
        }

        /// <summary>
        /// Writes and reads the pages as the element MenuList.
        /// </summary>
        static readonly System.Xml.Serialization.XmlSerializer PagesSerializer = new System.Xml.Serialization.XmlSerializer(typeof(List<MenuTrack>), new XmlRootAttribute("MenuList"));

        /// <summary>
        /// A reader on the element, at its start, for the elements' ReadXml.
        /// </summary>
        internal static XmlReader Reader(System.Xml.Linq.XElement element)
        {
            XmlReader reader = element.CreateReader();
            reader.MoveToContent();
            return reader;
        }

        /// <summary>
        /// A value as the invariant text of its type converter (colours, fonts, sizes, rectangles,
        /// enums, numbers), written as an attribute unless it is null.
        /// </summary>
        internal static void WriteValue(XmlWriter writer, string attribute, object value)
        {
            if (value != null)
                writer.WriteAttributeString(attribute, ToText(value));
        }

        /// <summary>
        /// The attribute's value read back, or value when the attribute is absent.
        /// </summary>
        internal static T ReadValue<T>(XmlReader reader, string attribute, T value)
        {
            return FromText(reader.GetAttribute(attribute), value);
        }

        static string ToText(object value)
        {
            return TypeDescriptor.GetConverter(value).ConvertToInvariantString(value);
        }

        static T FromText<T>(string text, T value)
        {
            return text == null ? value : (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
        }

        const string MenusFolder = "Menus";
        const string BackgroundFile = "Background.png";

        #endregion

    }

    public class XmlTextWriterFormattedNoDeclaration : System.Xml.XmlTextWriter
    {
        public XmlTextWriterFormattedNoDeclaration(TextWriter w)
            : base(w)
        {
        }

        public override void WriteStartDocument()
        {
            // Skips the XML declaration; everything else is written by XmlTextWriter.
            return;
        }
    }
}
