using System.Xml;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using DVR.Basics;
using OBTARIX.Gui;

namespace TORBENIX.Projects.DiskMenus
{
  /// <summary>
  /// Makes Text the property selected first when the element is shown in a property grid.
  /// </summary>
  [DefaultProperty("Text")]
  public class TextElement : ButtonElement
  {
    #region declarations
    private string text;
    private Font font;
    private Color textColor;
    private Color backColor;
    private bool invertHighlight;
    private bool shadow;
    private StringAlignment alignment;
    private StringAlignment lineAligment;
    private Color glowColor;
    private bool glow;
    #endregion

    #region Constructors
    public TextElement()
    {}

    public TextElement(DiskMenu menu)
    { }
    #endregion

    #region public functions
    public override object Clone()
    {
      return null;
    }
    #endregion

    #region Getter/Setter
    /// <summary>
    /// Opens a multiline editor so the button text can contain line breaks.
    /// </summary>
    [Editor(typeof(MultilineStringEditor), typeof(UITypeEditor))]
    public string Text
    {
      get
      {
        return null;
      }
      set
      {}
    }

    /// <summary>
    /// The attribute arguments are resource keys for the localized display name and description,
    /// not literal text.
    /// </summary>
    [CustomDisplayName("ATT_CDN_FONT")]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_FONT")]
    public Font Font
    {
      get
      {
        return null;
      }
      set
      {}
    }

    [CustomDisplayName("ATT_CDN_TEXT_COLOR")]
    [Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_TEXT_COLOR")]
    public Color TextColor
    {
      get
      {
        return Color.Black;
      }
      set
      {}
    }

    [CustomDisplayName("ATT_CDN_BACKGROUND_COLOR")]
    [Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_BACKGROUND_COLOR")]
    public Color BackColor
    {
      get
      {
        return Color.Black;
      }
      set
      {}
    }

    [CustomDisplayName("ATT_CDN_INVERT_HIGHLIGHT")]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_INVERT_HIGHLIGHT")]
    public bool InvertHighlight
    {
      get
      {
        return false;
      }
      set
      {}
    }

    [CustomDisplayName("ATT_CDN_SHADOW")]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_SHADOW")]
    public bool Shadow
    {
      get
      {
        return false;
      }
      set
      {}
    }

    [CustomDisplayName("ATT_CDN_ALIGNMENT")]
    [CustomDescription("ATT_CD_ALIGNMENT")]
    [System.ComponentModel.Browsable(true)]
    public StringAlignment Alignment
    {
      get
      {
        return StringAlignment.Near;
      }
      set
      {}
    }

    [CustomDisplayName("ATT_CDN_LINEALIGNMENT")]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_LINEALIGNMENT")]
    public StringAlignment LineAlignment
    {
      get
      {
        return StringAlignment.Near;
      }
      set
      {}
    }

    [CustomDisplayName("ATT_CDN_GLOW_COLOR")]
    [CustomDescription("ATT_CD_GLOW_COLOR")]
    [System.ComponentModel.Browsable(true)]
    [Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
    public Color GlowColor
    {
      get
      {
        return Color.Yellow;
      }
      set
      {}
    }

    [CustomDisplayName("ATT_CDN_GLOW")]
    [CustomDescription("ATT_CD_GLOW")]
    [System.ComponentModel.Browsable(true)]
    public bool Glow
    {
      get
      {
        return false;
      }
      set
      {}
    }
    #endregion

    #region IXmlSerializable Members

    /// <summary>
    /// Overrides the base ButtonElement serialization so the text-specific fields are saved and
    /// loaded too.
    /// </summary>
    public override void ReadXml(XmlReader reader)
    {
    }

    public override void WriteXml(XmlWriter writer)
    {
    }
    #endregion
  }
}
