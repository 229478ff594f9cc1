using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>
    /// Serializable class for support information
    /// </summary>
    [XmlRoot]
    public class SupportInfo
    {

        #region fields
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
        private string _sampleFileSourcePath;
        private string _sampleFilePath;
        private string _filePosition;
        private string _timeStamp;
        private int _sampleSize;
        private SupportInfoDevice _infoDevice;
        private bool _verifiedByCustomer;
        #endregion

        /// <summary>
        /// Gets or sets a unique ID for this specific support request.
        /// </summary>
        [XmlElementAttribute()]
        public int UserID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the customer id (Username)
        /// </summary>
        [XmlElement()]
        public int CustomerNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets an internal ID that will be available in support-request-ready state,
        /// if the first upload was successfull. If not, the ID will be 0.
        /// </summary>
        [XmlElement()]
        public long RequestId { get; set; }

        /// <summary>
        /// Gets or sets the customer's name 
        /// </summary>
        [XmlElement()]
        public string CustomerName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the customer's adress
        /// </summary>
        [XmlElement()]
        public string CustomerAddress
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the customer's city
        /// </summary>
        [XmlElement()]
        public string CustomerCity
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the customer's e-mail address
        /// </summary>
        [XmlElement()]
        public string CustomerEmail
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets an information where the reported problem appears most.
        /// On example for this is, a user sees the error while using the slideshow.
        /// </summary>
        [XmlElement()]
        public string ErrorSource
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the cause of error on which the customer thinks the error is
        /// </summary>
        [XmlElement()]
        public string ErrorCause
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the description of the reported error
        /// </summary>
        [XmlElement()]
        public string ErrorDescription
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets a List of the attachments like log or conifg file messages, all in zip file
        /// </summary>
        [XmlArray()]
        public List<string> Attachments
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the path to the sample source file
        /// </summary>
        public string SampleFileSourcePath
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the path to the sample file
        /// </summary>
        public string SampleFilePath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the position inside the source file of the position
        /// which was active while reporting an error
        /// </summary>
        [XmlElement()]
        public string FilePosition
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the SystemTimestamp of the report
        /// </summary>
        [XmlElement()]
        public string TimeStamp
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the size of the device files to transfer
        /// </summary>
        [XmlElement()]
        public int SampleSize
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the file type of the current error file
        /// </summary>
        [XmlElement()]
        public SupportInfoDevice InfoDevice
        {
            get;
            set;
        }
        /// <summary>
        /// Indicates if all collected files have been checked and verified by the customer
        /// </summary>
        public bool VerifiedByCustomer
        {
            get;
            set;
        }

        // What the contact and message pages add to the request, and the message wizard's stored message.
        [XmlIgnore] public List<KeyValuePair<string, string>> Additionals { get; } = new List<KeyValuePair<string, string>>();
        [XmlIgnore] public bool IsEMailLogAdded { get; set; }
        [XmlIgnore] public bool IsProjectAdded { get; set; }
        [XmlIgnore] public bool IsInfoAdded { get; set; }
        [XmlIgnore] public bool IsSendingInfo { get; set; }
        [XmlIgnore] public string Customer { get; set; } = "";
        [XmlIgnore] public string Subject { get; set; } = "";

        /// <summary>The device (system) info of a message, built by the transfer page.</summary>
        [XmlIgnore] public string DeviceInfo { get; set; } = "";

        /// <summary>The result of the log analysis shown with a resumed message.</summary>
        [XmlIgnore] public string LongLogAnalyze { get; set; } = "";

        /// <summary>File of the message the message wizard stores (and offers to resume).</summary>
        [XmlIgnore] public string SupportMessageFileName { get; set; } = DVR.Basics.UserData.GetUserDirectory("Support") + "SupportMessage.xml";

        /// <summary>Takes the request's data from the newest support package; false when there is none.</summary>
        public bool Load()
        {
            SupportInfo stored = new SupportHelper(this).Load();
            if (stored == null)
                return false;
            foreach (System.Reflection.PropertyInfo property in typeof(SupportInfo).GetProperties())
                if (property.CanWrite && !property.IsDefined(typeof(XmlIgnoreAttribute), false))
                    property.SetValue(this, property.GetValue(stored, null), null);
            return true;
        }

        /// <summary>The request as the body of an HTML mail (with a heading when asked).</summary>
        public string CreateHTMLMail(bool heading)
        {
            return HtmlMail.Build(heading, Subject, CustomerName, CustomerAddress, CustomerCity, CustomerEmail, ErrorDescription, Additionals);
        }
}
}
