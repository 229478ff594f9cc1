/*
 * Holds one support request; CollectSupportInfo serializes it into the package and Load reads it
 * back. XmlSerializer saves every public read/write property, including those without an attribute
 * such as VerifiedByCustomer and the sample paths, while the members marked XmlIgnore live only in
 * memory for the wizard's pages. Several string fields start as "n.a.", so an unfilled request
 * still yields names such as SupportFile.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TORBENIX.Support.SupportRequest2
{
    [XmlRoot]
    public class SupportInfo
    {
        private int _customerNumber;
        private int _userId;
        
        private long _requestId;

        private string _customerName;
        private string _customerAddress;
        private string _customerCity;
        private string _customerEmail;

        private string _errorSource;
        private string _errorCause;
        private string _errorDescription;
        private List<string> _attachments;

        /// <summary>
        /// "n.a." defaults: an unset TimeStamp puts "_n.a._" into SupportHelper's package name and
        /// makes SupportFile "Support_n.a..sup".
        /// </summary>
        private string _sampleFileSourcePath = "n.a.";
        private string _sampleFilePath = "n.a.";
        private string _filePosition = "n.a.";
        private string _timeStamp = "n.a.";
        private int _sampleSize;
        /// <summary>
        /// Null until a page sets it; the device page reads and writes through it, and Devices
        /// turns null into an empty sequence.
        /// </summary>
        private SupportInfoDevice _infoDevice;

        /// <summary>
        /// Set true by the device page's CollectInput; CollectSystemInformation then writes the
        /// customer's device values instead of the driver's.
        /// </summary>
        private bool _verifiedByCustomer;

        [XmlElement]
        public int UserID
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        [XmlElement]
        public int CustomerNumber
        {
            get
            {
                return _customerNumber;
            }
            set
            {
                _customerNumber = value;
            }
        }

        /// <summary>
        /// Kept apart from SupportHelper.RequestId, which Open and Load derive from the customer
        /// number without writing it here.
        /// </summary>
        [XmlElement]
        public long RequestId
        {
            get
            {
                return _requestId;
            }
            set
            {
                _requestId = value;
            }
        }

        [XmlElement]
        public string CustomerName
        {
            get
            {
                return _customerName;
            }
            set
            {
                _customerName = value;
            }
        }

        [XmlElement]
        public string CustomerAddress
        {
            get
            {
                return _customerAddress;
            }
            set
            {
                _customerAddress = value;
            }
        }

        [XmlElement]
        public string CustomerCity
        {
            get
            {
                return _customerCity;
            }
            set
            {
                _customerCity = value;
            }
        }

        [XmlElement]
        public string CustomerEmail
        {
            get
            {
                return _customerEmail;
            }
            set
            {
                _customerEmail = value;
            }
        }


        [XmlElement]
        public string ErrorSource
        {
            get
            {
                return _errorSource;
            }
            set
            {
                _errorSource = value;
            }
        }

        [XmlElement]
        public string ErrorCause
        {
            get
            {
                return _errorCause;
            }
            set
            {
                _errorCause = value;
            }
        }

        [XmlElement]
        public string ErrorDescription
        {
            get
            {
                return _errorDescription;
            }
            set
            {
                _errorDescription = value;
            }
        }

        [XmlArray]
        public List<string> Attachments
        {
            get
            {
                return _attachments;
            }
            set
            {
                _attachments = value;
            }
        }

        public string SampleFileSourcePath
        {
            get
            {
                return _sampleFileSourcePath;
            }
            set
            {
                _sampleFileSourcePath = value;
            }
        }

        public string SampleFilePath
        {
            get
            {
                return _sampleFilePath;
            }
            set
            {
                _sampleFilePath = value;
            }
        }

        [XmlElement]
        public string FilePosition
        {
            get
            {
                return _filePosition;
            }
            set
            {
                _filePosition = value;
            }
        }

        [XmlElement]
        public string TimeStamp
        {
            get
            {
                return _timeStamp;
            }
            set
            {
                _timeStamp = value;
            }
        }

        [XmlElement]
        public int SampleSize
        {
            get
            {
                return _sampleSize;
            }
            set
            {
                _sampleSize = value;
            }
        }

        [XmlElement]
        public SupportInfoDevice InfoDevice
        {
            get
            {
                return _infoDevice;
            }
            set
            {
                _infoDevice = value;
            }
        }

        public bool VerifiedByCustomer
        {
            get
            {
                return _verifiedByCustomer;
            }
            set
            {
                _verifiedByCustomer = value;
            }
        }

        // What the wizard's pages add to the request.
        [XmlIgnore] public Dictionary<int, string> SelectedCauses { get; } = new Dictionary<int, string>();
        /// <summary>
        /// Get-only and created with the object; XmlIgnore keeps XmlSerializer off these
        /// dictionaries, which it cannot serialize.
        /// </summary>
        [XmlIgnore] public Dictionary<int, string> Products { get; } = new Dictionary<int, string>();
        [XmlIgnore] public bool IsEMailLogAdded { get; set; }
        [XmlIgnore] public bool IsInfoAdded { get; set; }
        [XmlIgnore] public bool IsProjectAdded { get; set; }
        [XmlIgnore] public bool IsUserAdded { get; set; }
        [XmlIgnore] public string ProjectPath { get; set; }
        [XmlIgnore] public string Subject { get; set; } = "";
        [XmlIgnore] public string Comment { get; set; } = "";
        [XmlIgnore] public string Customer { get; set; } = "";
        /// <summary>
        /// Taken from the current UI culture when the object is made, for example 1031 for German
        /// (Germany).
        /// </summary>
        [XmlIgnore] public int LanguageID { get; set; } = System.Globalization.CultureInfo.CurrentUICulture.LCID;

        /// <summary>Folder and file name (.sup) of the request's files.</summary>
        [XmlIgnore] public string SupportDirectory => DVR.Basics.UserData.GetUserDirectory("Support");
        /// <summary>
        /// Built from TimeStamp on every read, so TimeStamp "T1" gives "Support_T1.sup".
        /// </summary>
        [XmlIgnore] public string SupportFile => "Support_" + TimeStamp + ".sup";

        /// <summary>The devices the request is about.</summary>
        [XmlIgnore] public IEnumerable<SupportInfoDevice> Devices => InfoDevice == null ? new SupportInfoDevice[0] : new[] { InfoDevice };

        /// <summary>The request as the body of an HTML mail (with a heading when asked).</summary>
        public string CreateHTMLMail(bool heading)
        {
            // Passes the heading flag, subject, customer name, address, city, email and error
            // description, with null as the last argument.
            return HtmlMail.Build(heading, Subject, CustomerName, CustomerAddress, CustomerCity, CustomerEmail, ErrorDescription, null);
        }
}
}
