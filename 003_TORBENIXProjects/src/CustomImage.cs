using System;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;

namespace TORBENIX.Projects
{
  /// <summary>
  /// This class is a helper class which allows to serialize images to rchl files.
  /// </summary>
  [Serializable()]
  public class CustomImage : IXmlSerializable
  {
    #region Members
    /// <summary>
    /// Wrapped so the image can be written to and read from XML through IXmlSerializable.
    /// </summary>
    System.Drawing.Image image;
    #endregion Members

    #region publics
    /// <summary>
    /// Constructor
    /// </summary>
    public CustomImage()
    {
    }

    #region IXmlSerializable Members
    public void WriteXml(System.Xml.XmlWriter writer)
    {}

    public void ReadXml(System.Xml.XmlReader reader)
    {}

    public System.Xml.Schema.XmlSchema GetSchema()
    {
      return null;
    }
    #endregion

    /// <summary>
    /// Thumbnail or some image (one image object).
    /// </summary>
    public System.Drawing.Image MyImage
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
    /// Decodes the B64 string.
    /// </summary>
    /// <param name="str">the string to be decoded.</param>
    /// <returns></returns>
    public byte[] Decode(string str)
    {
      return null;
    }
    #endregion publics
  }
}
