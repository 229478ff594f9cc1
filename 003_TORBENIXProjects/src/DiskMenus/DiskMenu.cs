using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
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
        Color ring;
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

        /// <summary>
        /// Constructor
        /// </summary>
        public DiskMenu()
        {
        }

        #region Public Properties

        /// <summary>
        /// Menu Name
        /// </summary>
        
         [Browsable(false)]
        public List<LanguageItem> LayoutNameItems
        {
            // Always returns null; callers must handle a null list.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Menu Name
        /// </summary>
        [Browsable(false)]
        [XmlAttribute()]
        public string Name 
        {
            // Always returns null; the setter keeps nothing.
            get 
            {
                return null; 
            }
            set 
            {
            } 
        }

        /// <summary>
        /// Name without illegal characters
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public String ValidName
        {
            // Always returns null, so it cannot be used to build paths.
            [DebuggerStepThrough]
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Working directory
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public String WorkingFolder
        {
            get { return null; }
        }

        /// <summary>
        /// Source xml path
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public String XmlPath
        {
            get
            { return null; }
        }

        /// <summary>
        /// Unique identifier
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public string Key
        {
            // Always returns null even though documented as a unique identifier.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Preview image without background
        /// </summary>
        [Browsable(false)]
        [XmlIgnore()]
        public Image PreviewImage
        {
            get { return null; }
            set { }
        }

        /// <summary>Filename of background image</summary>
        [Browsable(false)]
        [XmlAttribute("BackgroundImage")]
        public string BackgroundImageFile
        {
            get 
            {
                return null; 
            }
            set 
            {
            }
        }

        /// <summary>Background image</summary>
        [CustomDisplayName("ATT_CDN_BACKGROUND_IMAGE")]
        [Browsable(true)]
        [XmlIgnore()]
        [CustomDescription("ATT_CD_BACKGROUND_IMAGE")]
        public Image BackgroundImage
        {
            get { return null; }
            // The setter keeps nothing and the getter always returns null.
            set
            {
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
            // Always returns default(AspectRatio).
            get { return default(AspectRatio); }
            set { }
        }
        
        /// <summary>Width and height of background image</summary>
        [Browsable(false)]
        [XmlElement()]
        public Size Size
        {
            // Always returns default(Size), an empty size.
            get { return default(Size); }
            set { }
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
            // Always returns default(Color), the empty colour.
            get { return default(Color); }
            set { }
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
            get { return null; }
            set
            {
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
            get { return null; }
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public void SetAudioLength(string length)
        {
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
            // Always returns false, whatever was assigned.
            get { return false; }
            set { }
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
        public ElementList Elements
        {
            // All element subtypes listed in XmlArrayItem can appear under "Elements"; the getter
            // always returns null.
            get { return null; }
            set { }
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// venmember definition
        /// </summary>
        public object Clone()
        {
            // Returns null rather than a copy.
            return null;

        }

        #endregion

        #region Public methods

        /// <summary>
        /// venmember definition
        /// </summary>
        public static DiskMenu Load(string projectName, string fileName)
        {
            // Always returns null; callers must check before use.
            return null;
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public void LinkAllElements()
        {
           
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public void Save()
        {
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        DiskMenu GenerateElementPreviewImages(DiskMenu w, string ar)
        {
           // Private helper; always returns null.
           return null;
        }
        

        /// <summary>
        /// Save project as project template
        /// </summary>
        public void SaveAsTemplate(string name)
        {
        }

        /// <summary>
        /// True, if subtitle and audio has been selected
        /// </summary>
        public bool AllMenuDependencyAvailable()
        {
            // Always returns false.
            return false;
        }

        #endregion

        /// <summary>
        /// Copies a bitmap and converts unknown pixelformat to Format32bppArgb
        /// </summary>
        /// <param name="source">Source bitmap</param>
        /// <returns>Copy of source bitmap</returns>
        public static Image CopyBitmap32(Image source)
        {
            // Always returns null, for any source.
            return null;
        }

        /// <summary>
        /// Copies a bitmap and converts unknown pixelformat to Format24bppRgb
        /// </summary>
        /// <param name="source">Source bitmap</param>
        /// <returns>Copy of source bitmap</returns>
        public static Image CopyBitmap(Image source)
        {
           // Always returns null, for any source.
           return null;
        }

        #region IXmlSerializable Members

        /// <summary>
        /// venmember definition
        /// </summary>
        public XmlSchema GetSchema()
        {
            // IXmlSerializable expects null here.
            return null;
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
        }

        #endregion

    }

    /// <summary>
    /// venmember definition
    /// </summary>
    public class XmlTextWriterFormattedNoDeclaration : System.Xml.XmlTextWriter
    {
        /// <summary>
        /// venmember definition
        /// </summary>
        public XmlTextWriterFormattedNoDeclaration(TextWriter w)
            : base(w)
        {
        }

        /// <summary>
        /// venmember definition
        /// </summary>
        public override void WriteStartDocument()
        {
            // Skips the XML declaration; everything else is written by XmlTextWriter.
            return;
        }
    }
}
