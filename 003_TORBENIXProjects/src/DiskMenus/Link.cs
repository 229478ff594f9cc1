using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

using DVR.Basics;

namespace TORBENIX.Projects.DiskMenus
{
  /// <summary>
  /// Hides the sub-properties of a Link in the property grid, so it is edited as a whole.
  /// </summary>
  [TypeConverter(typeof(LinkConverter))]
  public class Link
  {
    #region declarations
    /// <summary>
    /// Type decides how Target and Chapter are interpreted.
    /// </summary>
    private LinkType type;
    private int target;
    private int chapter;
    #endregion

    #region Constructor, Destructor
    public Link()
    {
    }

    /// <summary>
    /// Copy constructor, so menu elements can clone their links without sharing one instance.
    /// </summary>
    public Link(Link other)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Link" /> class.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="target">The target.</param>
    public Link(LinkType type, int target)
    {
    }
    #endregion

    #region Getter/Setter
    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    [XmlAttribute]
    public LinkType Type
    {
      get
      {
        return LinkType.Empty;
      }
      set
      {
      }
    }

    /// <summary>
    /// Gets or sets the target.
    /// </summary>
    /// <value>
    /// The target.
    /// </value>
    [XmlAttribute]
    [TypeConverter(typeof(LinkTargetConverter))]
    public int Target
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }

    /// <summary>
    /// Gets or sets the chapter.
    /// </summary>
    /// <value>
    /// The chapter.
    /// </value>
    [XmlAttribute]
    public int Chapter
    {
      get
      {
        return 0;
      }
      set
      {
      }
    }
    #endregion

    #region public functions
    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
      return null;
    }

    /// <summary>
    /// Gets the name of the audio label.
    /// </summary>
    /// <param name="track">The track.</param>
    /// <returns></returns>
    public static string GetAudioLabelName(AudioTrack track)
    {
      return null;
    }

    /// <summary>
    /// Gets the name of the subtitle label.
    /// </summary>
    /// <param name="track">The track.</param>
    /// <returns></returns>
    public static string GetSubtitleLabelName(OtherTrack track)
    {
      return null;
    }
    #endregion
  }

  /// <summary>
  /// Little TypeConverter to switch off the editing of the properties
  /// </summary>
  public class LinkConverter : TypeConverter
  {
    /// <summary>
    /// False tells the property grid there are no child properties to expand.
    /// </summary>
    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    { return false; }
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
    { return null; }
  }

  #region target converter
  /// <summary>
  /// Converts Target to and from a string for the property grid, using TargetType to decide what
  /// the number refers to.
  /// </summary>
  public class LinkTargetConverter : StringConverter
  {
    private LinkType targetType;

    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    { return false; }
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
    { return null; }


    /// <summary>
    /// With false here, the grid shows a plain text box instead of a drop-down list.
    /// </summary>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return false;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return false;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return null;
    }

    /// <summary>
    /// False means no type, not even string, is accepted for conversion, so typed-in values are not
    /// parsed.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return false;
    }

    /// <summary>
    /// Converts from.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="culture">The culture.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      return null;
    }

    /// <summary>
    /// Converts to.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="culture">The culture.</param>
    /// <param name="value">The value.</param>
    /// <param name="destinationType">Type of the destination.</param>
    /// <returns></returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      return null;
    }

    /// <summary>
    /// Instances the specified w.
    /// </summary>
    /// <param name="w">The w.</param>
    /// <returns></returns>
    private Link Instance(ITypeDescriptorContext w)
    {
      // Resolves the Link being edited from the property grid context.
      return null;
    }

    /// <summary>
    /// Gets or sets the type of the target.
    /// </summary>
    /// <value>
    /// The type of the target.
    /// </value>
    public LinkType TargetType
    {
      get
      {
        return LinkType.Empty;
      }
      set
      {}
    }
  }
  #endregion target converter

  #region chapter converter
  /// <summary>
  /// Same role as LinkTargetConverter, but for the Chapter value of a link.
  /// </summary>
  public class LinkChapterConverter : StringConverter
  {
    private LinkType targetType;


    public override bool GetPropertiesSupported(ITypeDescriptorContext context)
    {
      return false;
    }
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
    {
      return null;
    }




    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return false;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return false;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return null;
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return false;
    }

    /// <summary>
    /// Converts from.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="culture">The culture.</param>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
    {
      return null;
    }

    /// <summary>
    /// Converts to.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="culture">The culture.</param>
    /// <param name="value">The value.</param>
    /// <param name="destinationType">Type of the destination.</param>
    /// <returns></returns>
    public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
    {
      return null;
    }

    /// <summary>
    /// Instances the specified w.
    /// </summary>
    /// <param name="w">The w.</param>
    /// <returns></returns>
    private Link Instance(ITypeDescriptorContext w)
    {
      return null;
    }


    /// <summary>
    /// Gets or sets the type of the target.
    /// </summary>
    /// <value>
    /// The type of the target.
    /// </value>
    public LinkType TargetType
    {
      get
      {
        return LinkType.Empty;
      }
      set
      {
      }
    }

    /// <summary>
    /// Creates the chapter list for title.
    /// </summary>
    /// <param name="track">The track.</param>
    /// <param name="maxChapters">The max chapters.</param>
    /// <returns></returns>
    public static List<double> CreateChapterListForTitle(VideoTrack track, int maxChapters)
    {
      return null;
    }
  }
  #endregion chapter converter
}
