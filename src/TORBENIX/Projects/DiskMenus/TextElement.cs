/*
 * A disk menu button that shows text, with the text, font, colors, highlight inversion, shadow,
 * alignment and glow settings that go with it. Each setting is a plain field behind a property,
 * and the attributes on those properties decide how it appears in a property grid. Clone builds on
 * the base copy and gives the copy a font of its own. ReadXml and WriteXml pass every field by
 * name through DiskMenu's value helpers and call the ButtonElement methods for the fields the base
 * class holds.
 */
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
    private StringAlignment lineAlignment;
    private Color glowColor;
    private bool glow;
    #endregion

    #region Constructors
    /// <summary>
    /// Text and background start black and glow starts yellow. Both alignments start at the enum's
    /// zero value, the bools start false, and the font and text stay null until they are set.
    /// </summary>
    public TextElement()
    { textColor = backColor = Color.Black; glowColor = Color.Yellow; }

    /// <summary>
    /// Chains to the parameterless constructor, so the default colors are set before the element is
    /// given its menu.
    /// </summary>
    public TextElement(DiskMenu menu)
      : this()
    { Menu = menu; }
    #endregion

    #region public functions
    public override object Clone()
    {
      TextElement copy = (TextElement)base.Clone();
      // The null-conditional leaves a null font null. Otherwise the copy gets its own Font object,
      // so the original and the copy do not share the same instance.
      copy.font = (Font)font?.Clone();
      return copy;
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
        return text;
      }
      set
      { text = value; }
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
        return font;
      }
      set
      { font = value; }
    }

    [CustomDisplayName("ATT_CDN_TEXT_COLOR")]
    [Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_TEXT_COLOR")]
    public Color TextColor
    {
      get
      {
        return textColor;
      }
      set
      { textColor = value; }
    }

    [CustomDisplayName("ATT_CDN_BACKGROUND_COLOR")]
    [Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_BACKGROUND_COLOR")]
    public Color BackColor
    {
      get
      {
        return backColor;
      }
      set
      { backColor = value; }
    }

    [CustomDisplayName("ATT_CDN_INVERT_HIGHLIGHT")]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_INVERT_HIGHLIGHT")]
    public bool InvertHighlight
    {
      get
      {
        return invertHighlight;
      }
      set
      { invertHighlight = value; }
    }

    [CustomDisplayName("ATT_CDN_SHADOW")]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_SHADOW")]
    public bool Shadow
    {
      get
      {
        return shadow;
      }
      set
      { shadow = value; }
    }

    [CustomDisplayName("ATT_CDN_ALIGNMENT")]
    [CustomDescription("ATT_CD_ALIGNMENT")]
    [System.ComponentModel.Browsable(true)]
    public StringAlignment Alignment
    {
      get
      {
        return alignment;
      }
      set
      { alignment = value; }
    }

    [CustomDisplayName("ATT_CDN_LINEALIGNMENT")]
    [System.ComponentModel.Browsable(true)]
    [CustomDescription("ATT_CD_LINEALIGNMENT")]
    public StringAlignment LineAlignment
    {
      get
      {
        return lineAlignment;
      }
      set
      { lineAlignment = value; }
    }

    [CustomDisplayName("ATT_CDN_GLOW_COLOR")]
    [CustomDescription("ATT_CD_GLOW_COLOR")]
    [System.ComponentModel.Browsable(true)]
    [Editor(typeof(Design.ColorEditorEx), typeof(UITypeEditor))]
    public Color GlowColor
    {
      get
      {
        return glowColor;
      }
      set
      { glowColor = value; }
    }

    [CustomDisplayName("ATT_CDN_GLOW")]
    [CustomDescription("ATT_CD_GLOW")]
    [System.ComponentModel.Browsable(true)]
    public bool Glow
    {
      get
      {
        return glow;
      }
      set
      { glow = value; }
    }
    #endregion

    #region IXmlSerializable Members

    /// <summary>
    /// Overrides the base ButtonElement serialization so the text-specific fields are saved and
    /// loaded too.
    /// </summary>
    public override void ReadXml(XmlReader reader)
    {
      // Each ReadValue call is passed the field's current value, which for a new element is the
      // default from the constructor. The text fields are read before base.ReadXml handles the
      // fields of the base class.
      text = DiskMenu.ReadValue(reader, "Text", text);
      font = DiskMenu.ReadValue(reader, "Font", font);
      textColor = DiskMenu.ReadValue(reader, "TextColor", textColor);
      backColor = DiskMenu.ReadValue(reader, "BackColor", backColor);
      invertHighlight = DiskMenu.ReadValue(reader, "InvertHighlight", invertHighlight);
      shadow = DiskMenu.ReadValue(reader, "Shadow", shadow);
      alignment = DiskMenu.ReadValue(reader, "Alignment", alignment);
      lineAlignment = DiskMenu.ReadValue(reader, "LineAlignment", lineAlignment);
      glowColor = DiskMenu.ReadValue(reader, "GlowColor", glowColor);
      glow = DiskMenu.ReadValue(reader, "Glow", glow);
      base.ReadXml(reader);
    }

    public override void WriteXml(XmlWriter writer)
    {
      base.WriteXml(writer);
      // These names, Text through Glow, must match the ones ReadXml asks for. A name changed in
      // only one of the two methods would leave that field unmatched when the file is loaded.
      DiskMenu.WriteValue(writer, "Text", text);
      DiskMenu.WriteValue(writer, "Font", font);
      DiskMenu.WriteValue(writer, "TextColor", textColor);
      DiskMenu.WriteValue(writer, "BackColor", backColor);
      DiskMenu.WriteValue(writer, "InvertHighlight", invertHighlight);
      DiskMenu.WriteValue(writer, "Shadow", shadow);
      DiskMenu.WriteValue(writer, "Alignment", alignment);
      DiskMenu.WriteValue(writer, "LineAlignment", lineAlignment);
      DiskMenu.WriteValue(writer, "GlowColor", glowColor);
      DiskMenu.WriteValue(writer, "Glow", glow);
    }
    #endregion
  }
}
