using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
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
      type = other.type;
      target = other.target;
      chapter = other.chapter;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Link" /> class.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="target">The target.</param>
    public Link(LinkType type, int target)
    {
      this.type = type;
      this.target = target;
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
        return type;
      }
      set
      {
        type = value;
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
        return target;
      }
      set
      {
        target = value;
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
        return chapter;
      }
      set
      {
        chapter = value;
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
      if (type == LinkType.Empty)
        return string.Empty;
      return type + " " + (target + 1) + (type == LinkType.Title ? ", Chapter " + (chapter + 1) : string.Empty);
    }

    /// <summary>
    /// Gets the name of the audio label.
    /// </summary>
    /// <param name="track">The track.</param>
    /// <returns></returns>
    public static string GetAudioLabelName(AudioTrack track)
    {
      return LanguageName(track.LanguageCode) + " (" + track.TrackType.ToString().Replace("Audio", string.Empty).ToUpperInvariant() + ")";
    }

    /// <summary>
    /// Gets the name of the subtitle label.
    /// </summary>
    /// <param name="track">The track.</param>
    /// <returns></returns>
    public static string GetSubtitleLabelName(OtherTrack track)
    {
      return LanguageName((track as SubtitleTrack)?.LanguageCode ?? (track as TeletextTrack)?.LanguageCode ?? (track as BdSubtitleTrack)?.LanguageCode);
    }

    /// <summary>
    /// The language of an ISO 639-2 code in its own tongue ("deu": Deutsch), else the code.
    /// </summary>
    static string LanguageName(string code)
    {
      CultureInfo culture = CultureInfo.GetCultures(CultureTypes.NeutralCultures).FirstOrDefault(c => c.ThreeLetterISOLanguageName == code);
      return culture != null ? culture.NativeName : code;
    }

    /// <summary>
    /// What a link of that type can point at in the open project, by number: its titles, its
    /// menus, or the audio and subtitle streams (those of its first title, which every title shares).
    /// </summary>
    internal static List<string> TargetNames(LinkType type)
    {
      Project project = Context.Current;
      VideoTrack first = project == null || project.VideoTracks.Count == 0 ? null : project.VideoTracks[0];
      if (type == LinkType.Title && project != null)
        return project.VideoTracks.ConvertAll(track => track.ToString());
      if (type == LinkType.Menu && project != null)
        return project.GetDiskMenus().ConvertAll(menu => menu.Name);
      if (type == LinkType.Audio && first != null)
        return first.AudioTracks.ConvertAll(GetAudioLabelName);
      if (type == LinkType.Subtitle && first != null)
        return first.OtherTracks.Where(track => track is SubtitleTrack || track is TeletextTrack || track is BdSubtitleTrack).Select(GetSubtitleLabelName).ToList();
      return new List<string>();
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
    /// With true here, the grid shows a drop-down list of the targets instead of a plain text box.
    /// </summary>
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      Instance(context);
      return new StandardValuesCollection(Enumerable.Range(0, Link.TargetNames(targetType).Count).ToArray());
    }

    /// <summary>
    /// A string is accepted, so a typed-in target name or number is parsed.
    /// </summary>
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return sourceType == typeof(string);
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
      Instance(context);
      int index = Link.TargetNames(targetType).IndexOf((string)value);
      return index >= 0 ? index : int.Parse((string)value, culture);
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
      Instance(context);
      List<string> names = Link.TargetNames(targetType);
      if (destinationType == typeof(string) && value is int index && index >= 0 && index < names.Count)
        return names[index];
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// Instances the specified context.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns></returns>
    private Link Instance(ITypeDescriptorContext context)
    {
      // Resolves the Link being edited from the property grid context; its type becomes TargetType.
      Link link = (context?.Instance as ButtonElement)?.Link ?? context?.Instance as Link;
      if (link != null)
        targetType = link.Type;
      return link;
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
        return targetType;
      }
      set
      { targetType = value; }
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
      return true;
    }

    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
      return new StandardValuesCollection(Enumerable.Range(0, ChapterNames(context).Count).ToArray());
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
    {
      return sourceType == typeof(string);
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
      int index = ChapterNames(context).IndexOf((string)value);
      return index >= 0 ? index : int.Parse((string)value, culture);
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
      List<string> names = ChapterNames(context);
      if (destinationType == typeof(string) && value is int index && index >= 0 && index < names.Count)
        return names[index];
      return base.ConvertTo(context, culture, value, destinationType);
    }

    /// <summary>
    /// The chapters of the title the edited link points at ("2 - 00:05:00"); none for other links.
    /// </summary>
    private List<string> ChapterNames(ITypeDescriptorContext context)
    {
      Link link = Instance(context);
      Project project = Context.Current;
      if (link == null || targetType != LinkType.Title || project == null || link.Target < 0 || link.Target >= project.VideoTracks.Count)
        return new List<string>();
      return CreateChapterListForTitle(project.VideoTracks[link.Target], MaxChapters)
        .Select((seconds, n) => (n + 1) + " - " + TimeSpan.FromSeconds(seconds).ToString(@"hh\:mm\:ss")).ToList();
    }

    /// <summary>
    /// A DVD title holds at most 99 chapters.
    /// </summary>
    const int MaxChapters = 99;

    /// <summary>
    /// Instances the specified context.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <returns></returns>
    private Link Instance(ITypeDescriptorContext context)
    {
      Link link = (context?.Instance as ButtonElement)?.Link ?? context?.Instance as Link;
      if (link != null)
        targetType = link.Type;
      return link;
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
        return targetType;
      }
      set
      {
        targetType = value;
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
      // Chapter times on the disc: from the title's start, net of the cuts before them, in seconds.
      return track.ChapterList.Take(maxChapters).Select(chapter => (track.CalcToNettoTimes(chapter.StartTime) - track.FirstPts).TotalMilliseconds / 1000).ToList();
    }
  }
  #endregion chapter converter
}
