using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace TORBENIX.Projects
{
  /// <summary>
  /// This class holds all metadata which is stored in the XML file.
  /// </summary>
  [Serializable()]
  public partial class RecordingMetadata
  {
    /// <summary>
    /// A struct which holds the format information.
    /// </summary>
    public struct AudioFormatStruct
    {
      /// <summary>
      /// Each entry describes one audio stream, so a recording with several languages holds several
      /// entries in the list.
      /// </summary>
      public string Type;
      public string Language;
    }

    private const string XML_FILE = @"C:\Users\Public\Pictures\Sample Pictures\test.xml";
    private string xmlVersion;
    private const string SECRET_KEY = "<SECRET_KEY>";

    /// <summary>
    /// Static, so one lock object is shared by every RecordingMetadata instance rather than one per
    /// object.
    /// </summary>
    private static object lockObj = new object();

    //the information about the format of the audio and video
    private VideoFormatStruct videoFormat;
    /// <summary>
    /// Holds one AudioFormatStruct per audio stream, in stream order.
    /// </summary>
    private List<AudioFormatStruct> audioFormat;
    
    //medium standard for all
    private string medium;

    //for my own purpose, they will not be exported
    private int rank;
    /// <summary>
    /// Stored as an int, not a bool, so it can carry more than two states.
    /// </summary>
    private int seenBefore;
    private string comment; 
    private string storagePlace;
    
    #region other usefull stuff
    private CustomImage cover;
    /// <summary>
    /// Keyed by a long timestamp, so each image can be placed at its position in the recording.
    /// </summary>
    private CustomDictionary<long, CustomImage> imageSequence;
    #endregion

    #region information in ECC content description object
    private string title;
    private string description;
    private List<string> genre; 
    #endregion

    #region provider information
    private List<string> actors; 
    private List<string> directors; 
    /// <summary>
    /// Age rating kept as a plain int; no range is enforced on this field here.
    /// </summary>
    private int fsk; 
    private DateTime publishedDate; 
    private int season; 
    private int episode; 
    #endregion

    #region technical information
    private int duration; 
    private string fingerPrint;
    private DateTime lastModificationDatetime;
    #endregion


    #region Constructor, Destructor
    /// <summary>
    /// A constructor for a new XML file.
    /// </summary>
    public RecordingMetadata()
    {
    }
    #endregion

    #region public functions
    /// <summary>
    /// This method saves the metadata to a xml file.
    /// </summary>
    public void SaveXML(string videoFingerPrint)
    {
    }

    /// <summary>
    /// This methods reads the metadata from a xml file.
    /// </summary>
    /// <param name="fingerPrint">the directory which stores the xml file</param>
    /// <returns>The metadata or null if something went wrong</returns>
    public static RecordingMetadata ReadXML(string fingerPrint)
    {
      // In the shown code this returns null, which callers must handle as the "could not read"
      // result described above.
      return null;
    }

    /// <summary>
    /// This function creates a unique fingerprint so that the metadata can be associated with the video.
    /// </summary>
    /// <returns></returns>
    public static string CreateFingerPrintForExport()
    {
      // Callers get null here and must check for it before linking metadata to a recording.
      return null;
    }

    /// <summary>
    /// Creates the fingerprint for rchl/csv stuff.
    /// </summary>
    /// <param name="videoTrack"></param>
    /// <returns></returns>
    public static string CreateFingerPrintForRecml(VideoTrack videoTrack)
    {
      return null;
    }
    
    /// <summary>
    /// This method build the device information string.
    /// </summary>
    /// <returns>the string</returns>
    public string BuildDeviceDescriptionAddon()
    {
      return null;
    }

    /// <summary>
    /// This method tries to fill all information from a Video Track directory.
    /// </summary>
    /// <param name="video">the track</param>
    /// <param name="outputDirectory">output directory for export</param>
    /// <param name="medium">the medium type</param>
    public void FillData(VideoTrack video, string outputDirectory, string medium)
    {      
    }

    /// <summary>
    /// some tests
    /// </summary>
    /// <param name="video"></param>
    public void Test(VideoTrack video)
    {
      
    }
    #endregion

    #region Getter/Setter

    /// <summary>
    /// The video format information is stored here.
    /// </summary>
    public VideoFormatStruct VideoFormat
    {
      // Auto-implemented, so this property uses its own compiler-generated storage rather than the
      // videoFormat field.
      get;
      set;
    }

    
    /// <summary>
    /// The audio format information is stored here.
    /// </summary>
    public List<AudioFormatStruct> AudioFormat
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    #region personal
    
    /// <summary>
    /// Stores information about the medium type (e.g. DVD, BR or the device placement (HDD, SD, ...)).
    /// </summary>
    public string Medium 
    { 
      get
      {
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// Rank of the medium.
    /// </summary>
    public int Rank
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
    /// Seen before flag.
    /// </summary>
    public int SeenBefore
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
    /// User comments.
    /// </summary>
    public string Comment
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// Storage place string for export.
    /// </summary>
    public string StoragePlace
    {
      get
      {
        return null;
      }
      set
      {
      }
    }
    #endregion personal

    #region other important information
    /// <summary>
    /// Reference to the Cover (thumbnail) of the track.
    /// </summary>
    public CustomImage Cover
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// The disk menu editor needs all images of the drive. This dictionary holds all sequences of the images with the timestamp.
    /// </summary>
    public CustomDictionary<long, CustomImage> ImageSequence 
    { 
      get
      {
        return null;
      }
      set
      {
      }
    }
    #endregion

    #region ECC
    /// <summary>
    /// The title of the drive. 
    /// </summary>
    public string Title
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// The description of the drive.
    /// </summary>
    public string Description
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// The genre category of the drive.
    /// </summary>
    public List<string> Genre
    {
      get
      {
        return null;
      }
      set
      {
      }
    }
    #endregion

    #region provider
    /// <summary>
    /// Needed by the provider association api. Is an EIT Component information entry.
    /// </summary>
    public List<string> Actors
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// Needed by the provider association api. Is an EIT Component information entry.
    /// </summary>
    public List<string> Directors
    {
      get
      {
        return null;
      }
      set
      {
      }
    }

    /// <summary>
    /// Flag for age rating according to the german KJM regulations. Is an EIT Component information entry.
    /// </summary>
    public int Fsk  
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
    /// Information about the releasing date of the film or the programm.
    /// </summary>
    public DateTime PublishedDate 
    { 
      get
      {
        return DateTime.MinValue;
      }
      set
      {
      }
    }
    
    /// <summary>
    /// If it's a series then this is the season you are watching.
    /// </summary>
    public int Season 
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
    /// If it's a series then this is the season episode you are watching.
    /// </summary>
    public int Episode 
    { 
      get
      {
        return 0;
      }
      set
      {
      }
    }
    #endregion provider

    #region technical
    /// <summary>
    /// Duration of the drive.
    /// </summary>
    public int Duration 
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
    /// XML Schema Version string. 
    /// </summary>
    public string XmlVersion
    {
      get { return null; }
    }

    /// <summary>
    /// Last time when something changed in the metadata.
    /// </summary>
    public DateTime LastModificationDatetime
    {
      get
      {
        return DateTime.MinValue;
      }
      set
      {
      }
    }
    #endregion technical
    #endregion Getter/Setter
  }

  /// <summary>
  /// Generic Dictionary which can be serialized.
  /// </summary>
  /// <typeparam name="TKey"></typeparam>
  /// <typeparam name="TValue"></typeparam>
  [Serializable()]
  public class CustomDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
  {
    /// <summary>
    /// Keys and values are kept in two parallel lists, each with its own XmlSerializer, because a
    /// Dictionary cannot be XML-serialized directly.
    /// </summary>
    List<TKey> keys;
    XmlSerializer keyXml;
    List<TValue> vals;
    XmlSerializer valXml;

    #region IXmlSerializable Members
    public void WriteXml(System.Xml.XmlWriter writer)
    {
    }

    public void ReadXml(System.Xml.XmlReader reader)
    {
    }

    /// <summary>
    /// Returning null is the usual convention for IXmlSerializable; the schema is not used by
    /// XmlSerializer.
    /// </summary>
    public XmlSchema GetSchema()
    {
      return null;
    }
    #endregion
  }   
}
