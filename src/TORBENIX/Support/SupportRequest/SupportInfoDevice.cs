/*
 * Holds one device's details for a support request in a form XmlSerializer can write and read.
 * Name, website, firmware, manufacturer and extra info are plain strings. Two directories are each
 * kept as a name plus a list of file names and a separate list of sizes. Every property only
 * stores or returns its backing field, with no checks or copying.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using TORBENIX.Core;
using TORBENIX.Core.Projects;
using TORBENIX.Core.Support;

namespace TORBENIX.Support.SupportRequest
{
    public class SupportInfoDevice
    {
        private string _deviceName;
        private string _website;
        private string _firmware;
        private string _manufacturer;
        private string _additionalDeviceInfo;
        private string _baseDirectoryName;
        /// <summary>
        /// Starts null because no constructor or initializer creates it, so code that adds to
        /// BaseDirectoryFiles must assign a list first.
        /// </summary>
        private List<string> _baseDirectoryFiles;
        /// <summary>
        /// Sizes are kept apart from the names, and nothing here checks that both lists have the
        /// same length, so any pairing by index rests on the code that fills them.
        /// </summary>
        private List<long> _baseDirectoryFilesSize;
        private string _topDirectoryName;
        private List<string> _topDirectoryFiles;
        private List<long> _topDirectoryFilesSize;
        
        #region " Serializable Objects "
        /// <summary>
        /// [XmlElement] maps the string to a child element named after the property, and a null
        /// value is left out when serializing.
        /// </summary>
        [XmlElement]
        public string DeviceName
        {
            get
            {
                return _deviceName;
            }
            set
            {
                _deviceName = value;
            }
        }

        [XmlElement]
        public string Website
        {
            get
            {
                return _website;
            }
            set
            {
                _website = value;
            }
        }

        [XmlElement]
        public string Firmware
        {
            get
            {
                return _firmware;
            }
            set
            {
                _firmware = value;
            }
        }

        [XmlElement]
        public string Manufacturer
        {
            get
            {
                return _manufacturer;
            }
            set
            {
                _manufacturer = value;
            }
        }

        [XmlElement]
        public string AdditionalDeviceInfo
        {
            get
            {
                return _additionalDeviceInfo;
            }
            set
            {
                _additionalDeviceInfo = value;
            }
        }

        [XmlElement]
        public string BaseDirectoryName
        {
            get
            {
                return _baseDirectoryName;
            }
            set
            {
                _baseDirectoryName = value;
            }
        }

        /// <summary>
        /// [XmlArray] writes the list as one wrapper element holding an element per entry, instead
        /// of repeating the item element directly as [XmlElement] would.
        /// </summary>
        [XmlArray]
        public List<string> BaseDirectoryFiles
        {
            get
            {
                return _baseDirectoryFiles;
            }
            set
            {
                _baseDirectoryFiles = value;
            }
        }

        [XmlArray]
        public List<long> BaseDirectoryFilesSize
        {
            get
            {
                return _baseDirectoryFilesSize;
            }
            set
            {
                _baseDirectoryFilesSize = value;
            }
        }

        [XmlElement]
        public string TopDirectoryName
        {
            get
            {
                return _topDirectoryName;
            }
            set
            {
                _topDirectoryName = value;
            }
        }

        /// <summary>
        /// The same rules as the base directory lists apply here: it starts null and is not checked
        /// against TopDirectoryFilesSize.
        /// </summary>
        [XmlArray]
        public List<string> TopDirectoryFiles
        {
            get
            {
                return _topDirectoryFiles;
            }
            set
            {
                _topDirectoryFiles = value;
            }
        }

        [XmlArray]
        public List<long> TopDirectoryFilesSize
        {
            get
            {
                return _topDirectoryFilesSize;
            }
            set
            {
                _topDirectoryFilesSize = value;
            }
        }
        #endregion
    }
}
