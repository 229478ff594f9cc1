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
    /// <summary>
    /// The image as PNG in base64 text.
    /// </summary>
    public void WriteXml(System.Xml.XmlWriter writer)
    {
      if (image == null)
        return;
      using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
      {
        image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
        writer.WriteString(Convert.ToBase64String(stream.ToArray()));
      }
    }

    public void ReadXml(System.Xml.XmlReader reader)
    {
      string text = reader.ReadElementContentAsString();
      image = text.Length == 0 ? null : Image.FromStream(new System.IO.MemoryStream(Decode(text)));
    }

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
        return image;
      }
      set
      {
        image = value;
      }
    }

    /// <summary>
    /// Decodes the B64 string.
    /// </summary>
    /// <param name="str">the string to be decoded.</param>
    /// <returns></returns>
    public byte[] Decode(string str)
    {
      return Convert.FromBase64String(str);
    }
    #endregion publics
  }
}
