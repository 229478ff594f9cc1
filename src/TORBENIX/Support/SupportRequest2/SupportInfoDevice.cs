/*
 * Holds device details and two directory listings as plain data for XmlSerializer. Each public
 * read-write property becomes an XML element and the list properties become arrays. SerialNumber
 * is excluded, so a deserialized instance keeps its initializer value. SupportInfoDeviceFiles
 * couples one file name with one size value.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBENIX.Support.SupportRequest2
  {

    #region overview and explanation

    /* Attributes can be classified in the following way.
    Node <=> XmlElement
    Field, Property <=> XmlAttribute
    Collection <=> XmlArray
    hide <=> XmlIgnore */
    #endregion

    /// <summary>
    /// SupportRequest XmlSerializable class
    /// </summary>
    public class SupportInfoDevice
      {
        #region members

        string _deviceName;
        string _website;
        string _firmware;
        string _manufacturer;
        string _additionalDeviceInfo;

        string _baseDirectoryName;
        /// <summary>
        /// Names and sizes are kept in separate lists, and nothing here keeps them the same length
        /// or order.
        /// </summary>
        List<string> _baseDirectoryFiles;
        List<long> _baseDirectoryFilesSize;

        string _topDirectoryName;
        /// <summary>
        /// Same split as the base directory: names and sizes sit in two lists that nothing here
        /// keeps aligned.
        /// </summary>
        List<string> _topDirectoryFiles;
        List<long> _topDirectoryFilesSize;

        #endregion

        #region properties

        [XmlElement]
        public string DeviceName
          {
            get { return _deviceName; }
            set { _deviceName = value; }
          } // DeviceName

        [XmlElement]
        public string Website
          {
            get { return _website; }
            set { _website = value; }
          } // Website

        [XmlElement]
        public string Firmware
          {
            get { return _firmware; }
            set { _firmware = value; }
          } // FIrmware

        [XmlElement]
        public string Manufacturer
          {
            get { return _manufacturer; }
            set { _manufacturer = value; }
          } // Manufacturer

        [XmlElement]
        public string AdditionalDeviceInfo
          {
            get { return _additionalDeviceInfo; }
            set { _additionalDeviceInfo = value; }
          } // AdditionalDeviceInfo

        [XmlElement]
        public string BaseDirectoryName
          {
            get { return _baseDirectoryName; }
            set { _baseDirectoryName = value; }
          }

        /// <summary>
        /// The lists start as null, so a caller must assign one before adding entries.
        /// </summary>
        [XmlArray]
        public List<string> BaseDirectoryFiles
          {
            get { return _baseDirectoryFiles; }
            set { _baseDirectoryFiles = value; }
          }

        [XmlArray]
        public List<long> BaseDirectoryFilesSize
          {
            get { return _baseDirectoryFilesSize; }
            set { _baseDirectoryFilesSize = value; }
          }

        [XmlElement]
        public string TopDirectoryName
          {
            get { return _topDirectoryName; }
            set { _topDirectoryName = value; }
          }

        [XmlArray]
        public List<string> TopDirectoryFiles
          {
            get { return _topDirectoryFiles; }
            set { _topDirectoryFiles = value; }
          }

        [XmlArray]
        public List<long> TopDirectoryFilesSize
          {
            get { return _topDirectoryFilesSize; }
            set { _topDirectoryFilesSize = value; }
          }

        #endregion

        /// <summary>
        /// No attribute is needed: a public read-write property is serialized as an element named
        /// Model by default.
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// Ignored by XmlSerializer, so it is never written and a loaded instance keeps the
        /// initializer value.
        /// </summary>
        [XmlIgnore] public string SerialNumber { get; set; } = "";
      } // SupportInfoDevice

    /// <summary>
    /// Couples one file name with one size value as a single object.
    /// </summary>
    public class SupportInfoDeviceFiles
      {
        #region members

        private string _fileName;
        private long _fileSize;

        /// <summary>
        /// Only this two-argument constructor exists; name and size can still be changed later
        /// through the properties.
        /// </summary>
        public SupportInfoDeviceFiles(string fileName, long size)
          {
            _fileName = fileName;
            _fileSize = size;
          } //SupportInfoDeviceFiles

        #endregion

        #region properties

        [XmlElement]
        public string FileName
          {
            get { return _fileName; }
            set { _fileName = value; }
          }

        [XmlElement]
        public long FileSize
          {
            get { return _fileSize; }
            set { _fileSize = value; }
          }

        #endregion
      }
  } // namespace TORBENIX.Support.SupportRequest2
