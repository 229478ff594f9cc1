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
      xmlVersion = "1.0";
      audioFormat = new List<AudioFormatStruct>();
      genre = new List<string>();
      actors = new List<string>();
      directors = new List<string>();
    }
    #endregion

    #region public functions
    /// <summary>
    /// This method saves the metadata to a xml file.
    /// </summary>
    public void SaveXML(string videoFingerPrint)
    {
      fingerPrint = videoFingerPrint;
      lastModificationDatetime = DateTime.Now;
      string file = GetFile(videoFingerPrint);
      lock (lockObj)
      {
        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
        using (System.IO.StreamWriter writer = new System.IO.StreamWriter(file))
          new XmlSerializer(typeof(RecordingMetadata)).Serialize(writer, this);
      }
    }

    /// <summary>
    /// The metadata file of a fingerprint, beside the projects under the user's data folder.
    /// </summary>
    static string GetFile(string fingerPrint)
    {
      return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(DVR.Basics.Paths.ProjectRoot), "Metadata", fingerPrint + ".xml");
    }

    /// <summary>
    /// Hex SHA-1 of the secret key and the text.
    /// </summary>
    static string Hash(string text)
    {
      using (System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create())
        return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(SECRET_KEY + text))).Replace("-", "");
    }

    /// <summary>
    /// This methods reads the metadata from a xml file.
    /// </summary>
    /// <param name="fingerPrint">the directory which stores the xml file</param>
    /// <returns>The metadata or null if something went wrong</returns>
    public static RecordingMetadata ReadXML(string fingerPrint)
    {
      lock (lockObj)
      {
        string file = GetFile(fingerPrint);
        if (!System.IO.File.Exists(file))
        return null;
        try
        {
          using (System.IO.StreamReader reader = new System.IO.StreamReader(file))
            return (RecordingMetadata)new XmlSerializer(typeof(RecordingMetadata)).Deserialize(reader);
        }
        catch (InvalidOperationException)
        {
        return null;
        }
      }
    }

    /// <summary>
    /// This function creates a unique fingerprint so that the metadata can be associated with the video.
    /// </summary>
    /// <returns></returns>
    public static string CreateFingerPrintForExport()
    {
      return Hash(Guid.NewGuid().ToString());
    }

    /// <summary>
    /// Creates the fingerprint for rchl/csv stuff.
    /// </summary>
    /// <param name="videoTrack"></param>
    /// <returns></returns>
    public static string CreateFingerPrintForRecml(VideoTrack videoTrack)
    {
      // The same recording gives the same fingerprint: its file name, size and first PTS.
      return Hash(videoTrack.FileName + "|" + videoTrack.Size + "|" + (videoTrack.FirstPts == null ? 0 : videoTrack.FirstPts.Ticks));
    }
    
    /// <summary>
    /// This method build the device information string.
    /// </summary>
    /// <returns>the string</returns>
    public string BuildDeviceDescriptionAddon()
    {
      // The medium and, where known, the storage place.
      return string.Join(" / ", new[] { medium, storagePlace }.Where(text => !string.IsNullOrEmpty(text)));
    }

    /// <summary>
    /// This method tries to fill all information from a Video Track directory.
    /// </summary>
    /// <param name="video">the track</param>
    /// <param name="outputDirectory">output directory for export</param>
    /// <param name="medium">the medium type</param>
    public void FillData(VideoTrack video, string outputDirectory, string medium)
    {
      title = video.Title ?? video.Name;
      description = video.Description;
      duration = (int)video.Duration;
      fingerPrint = video.FingerPrint;
      this.medium = medium;
      storagePlace = outputDirectory;
      VideoFormat = new VideoFormatStruct { Resolution = video.Resolution?.ToString(), AspectRatio = video.AR.ToString(), FramesPerSecond = video.FPS.ToString() };
      audioFormat = video.AudioTracks.Select(track => new AudioFormatStruct { Type = track.TrackType.ToString(), Language = track.LanguageCode }).ToList();
      if (video.PreviewImage != null)
        cover = new CustomImage { MyImage = video.PreviewImage };
    }

    /// <summary>
    /// some tests
    /// </summary>
    /// <param name="video"></param>
    public void Test(VideoTrack video)
    {
      // Fills from the track and round-trips through a file of its own, which is removed again.
      FillData(video, storagePlace, medium);
      string testFingerPrint = CreateFingerPrintForExport();
      SaveXML(testFingerPrint);
      RecordingMetadata read = ReadXML(testFingerPrint);
      System.IO.File.Delete(GetFile(testFingerPrint));
      if (read == null || read.Title != title || read.Duration != duration || read.AudioFormat.Count != audioFormat.Count)
        throw new System.IO.InvalidDataException("The metadata does not read back as written.");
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
        return audioFormat;
      }
      set
      {
        audioFormat = value;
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
        return medium;
      }
      set
      {
        medium = value;
      }
    }

    /// <summary>
    /// Rank of the medium.
    /// </summary>
    public int Rank
    {
      get
      {
        return rank;
      }
      set
      {
        rank = value;
      }
    }

    /// <summary>
    /// Seen before flag.
    /// </summary>
    public int SeenBefore
    {
      get
      {
        return seenBefore;
      }
      set
      {
        seenBefore = value;
      }
    }

    /// <summary>
    /// User comments.
    /// </summary>
    public string Comment
    {
      get
      {
        return comment;
      }
      set
      {
        comment = value;
      }
    }

    /// <summary>
    /// Storage place string for export.
    /// </summary>
    public string StoragePlace
    {
      get
      {
        return storagePlace;
      }
      set
      {
        storagePlace = value;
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
        return cover;
      }
      set
      {
        cover = value;
      }
    }

    /// <summary>
    /// The disk menu editor needs all images of the drive. This dictionary holds all sequences of the images with the timestamp.
    /// </summary>
    public CustomDictionary<long, CustomImage> ImageSequence 
    { 
      get
      {
        return imageSequence;
      }
      set
      {
        imageSequence = value;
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
        return title;
      }
      set
      {
        title = value;
      }
    }

    /// <summary>
    /// The description of the drive.
    /// </summary>
    public string Description
    {
      get
      {
        return description;
      }
      set
      {
        description = value;
      }
    }

    /// <summary>
    /// The genre category of the drive.
    /// </summary>
    public List<string> Genre
    {
      get
      {
        return genre;
      }
      set
      {
        genre = value;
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
        return actors;
      }
      set
      {
        actors = value;
      }
    }

    /// <summary>
    /// Needed by the provider association api. Is an EIT Component information entry.
    /// </summary>
    public List<string> Directors
    {
      get
      {
        return directors;
      }
      set
      {
        directors = value;
      }
    }

    /// <summary>
    /// Flag for age rating according to the german KJM regulations. Is an EIT Component information entry.
    /// </summary>
    public int Fsk  
    { 
      get
      {
        return fsk;
      }
      set
      {
        fsk = value;
      }
    }

    /// <summary>
    /// Information about the releasing date of the film or the programm.
    /// </summary>
    public DateTime PublishedDate 
    { 
      get
      {
        return publishedDate;
      }
      set
      {
        publishedDate = value;
      }
    }
    
    /// <summary>
    /// If it's a series then this is the season you are watching.
    /// </summary>
    public int Season 
    { 
      get
      {
        return season;
      }
      set
      {
        season = value;
      }
    }
    
    /// <summary>
    /// If it's a series then this is the season episode you are watching.
    /// </summary>
    public int Episode 
    { 
      get
      {
        return episode;
      }
      set
      {
        episode = value;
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
        return duration;
      }
      set
      {
        duration = value;
      }
    }

    /// <summary>
    /// XML Schema Version string. 
    /// </summary>
    public string XmlVersion
    {
      get { return xmlVersion; }
    }

    /// <summary>
    /// Last time when something changed in the metadata.
    /// </summary>
    public DateTime LastModificationDatetime
    {
      get
      {
        return lastModificationDatetime;
      }
      set
      {
        lastModificationDatetime = value;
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
      keys = new List<TKey>(Keys);
      vals = new List<TValue>(Values);
      keyXml = keyXml ?? new XmlSerializer(typeof(List<TKey>));
      valXml = valXml ?? new XmlSerializer(typeof(List<TValue>));
      keyXml.Serialize(writer, keys);
      valXml.Serialize(writer, vals);
    }

    public void ReadXml(System.Xml.XmlReader reader)
    {
      bool empty = reader.IsEmptyElement;
      reader.ReadStartElement();
      if (empty)
        return;
      keyXml = keyXml ?? new XmlSerializer(typeof(List<TKey>));
      valXml = valXml ?? new XmlSerializer(typeof(List<TValue>));
      keys = (List<TKey>)keyXml.Deserialize(reader);
      vals = (List<TValue>)valXml.Deserialize(reader);
      for (int n = 0; n < keys.Count; n++)
        this[keys[n]] = vals[n];
      reader.ReadEndElement();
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
