/*
 * Pairs one file name with a long size as an item for XML serialization; the constructor sets
 * both, and the properties read or replace them freely.
 */
using System.Xml.Serialization;
using TORBENIX.Conversion;
using TORBENIX.Core.Projects;
using TORBENIX.Core.Support;

namespace TORBENIX.Support.SupportRequest
{
    public class SupportInfoDeviceFiles
    {
        private string _fileName;
        private long _fileSize;

        /// <summary>
        /// Stores both values as given, rejecting neither a null name nor a negative size.
        /// </summary>
        public SupportInfoDeviceFiles(string fileName, long size)
        {
            _fileName = fileName;
            _fileSize = size;
        }

        [XmlElement]
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        [XmlElement]
        public long FileSize
        {
            get
            {
                return _fileSize;
            }
            set
            {
                _fileSize = value;
            }
        }
    }
}
