using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace TORBENIX.Support.SupportRequest2
  {
    /// <summary>
    /// Serializable support request.
    /// </summary>
    public class SupportRequest
      {
        #region members, properties

        /// <summary>
        /// Plain backing fields for the XML-serialised properties; XmlSerializer writes through the
        /// public setters.
        /// </summary>
        private DateTime _creationTime;
        private string _creationVersion;
        private string _lastTestedVersion;
        private string _title;
        private string _emailText;
        private string _sampleFilename;
        private string _xmlFilename;
        private string _emailAdress;

        /// <summary>
        /// gets / sets the CreationTime
        /// </summary>
        [XmlElement]
        public DateTime CreationTime
          {
            get { return _creationTime; }
            set { _creationTime = value; }
          } // CreationTime

        /// <summary>
        /// gets / sets the CreationVersion
        /// </summary>
        [XmlElement]
        public string CreationVersion
          {
            get { return _creationVersion; }
            set { _creationVersion = value; }
          } // CreationVersion

        /// <summary>
        /// gets / sets the LastTestedVersion
        /// </summary>
        [XmlElement]
        public string LastTestedVersion
          {
            get { return _lastTestedVersion; }
            set { _lastTestedVersion = value; }
          } // LastTestedVersion

        /// <summary>
        /// gets / sets the Title
        /// </summary>
        [XmlElement]
        public string Title
          {
            get { return _title; }
            set { _title = value; }
          } // Title

        /// <summary>
        /// gets / sets the EmailText
        /// </summary>
        [XmlElement]
        public string EmailText
          {
            get { return _emailText; }
            set { _emailText = value; }
          } // EmailText

        /// <summary>
        /// gets / sets the EmailAdress
        /// </summary>
        [XmlElement]
        public string EmailAdress
          {
            get { return _emailAdress; }
            set { _emailAdress = value; }
          } // EmailAdress

        /// <summary>
        /// gets / sets the SampleFilename
        /// </summary>
        [XmlElement]
        public string SampleFilename
          {
            get { return _sampleFilename; }
            set { _sampleFilename = value; }
          }

        /// <summary>
        /// gets the XmlFilename
        /// </summary>
        [XmlIgnore]
        public string XmlFilename => _xmlFilename;

        /// <summary>Key of the stored support mail password (SR2 contact page).</summary>
        internal const string PasswordKey = "TORBENIX.Support";

        #endregion

        #region object overrides

        /// <summary>
        /// ctor needed for serialization
        /// </summary>
        public SupportRequest()
          {
          }

        /// <summary>
        /// overriden ctor with property definitions
        /// </summary>
        /// <param name="creationTime"></param>
        /// <param name="creationVersion"></param>
        /// <param name="title"></param>
        /// <param name="emailText"></param>
        /// <param name="sampleFilename"></param>
        /// <param name="mailAdress"></param>
        public SupportRequest(DateTime creationTime, string creationVersion, string lastTestedVersion, string title, string emailText, string sampleFilename, string mailAdress)
          {
            // Every value goes through its property setter, the same path the deserializer uses.
            CreationTime = creationTime;
            CreationVersion = creationVersion;
            LastTestedVersion = lastTestedVersion;
            Title = title;
            EmailText = emailText;
            SampleFilename = sampleFilename;
            EmailAdress = mailAdress;
          } // SupportRequest

        #endregion

        #region manipulation methods

        /// <summary>
        /// stores the xml file
        /// </summary>
        /// <param name="xmlFilename"></param>
        public void Save(string xmlFilename)
          {
            // Writes this request as XML and remembers the path only after the write has finished.
            XmlSerializer ser = new XmlSerializer(typeof(SupportRequest));

            // When the target does not exist yet, FileExtension.FileRename must succeed or nothing
            // is written and XmlFilename stays unchanged.
            if (!File.Exists(xmlFilename))
              if (!FileExtension.FileRename(xmlFilename))
                return;

            // The StreamWriter replaces any existing file at this path.
            using (StreamWriter writer = new StreamWriter(xmlFilename))
              {
                // serialize the file
                ser.Serialize(writer, this);

                writer.Close();
              } // using (StreamWriter writer = new StreamWriter(xmlFilename))

            // Set last, so a failed serialisation leaves the earlier path in place.
            this._xmlFilename = xmlFilename;
          } // Save

        /// <summary>
        /// removes the request
        /// </summary>
        public void RemoveRequest()
          {
            // Removing a request that was never saved or loaded only clears the path.
            if (_xmlFilename != null && File.Exists(_xmlFilename))
              {
                if (File.Exists(_xmlFilename))
                  File.Delete(_xmlFilename);    // delete xml
              } // if

            // Cleared even when there was no file, so a second call does nothing.
            _xmlFilename = null;
          } // RemoveRequest

        /// <summary>
        /// loads a support request information
        /// </summary>
        /// <param name="xmlFilename"></param>
        /// <returns></returns>
        public static SupportRequest Load(string xmlFilename)
          {
            // The thread culture is switched to en-GB while deserialising and put back before
            // returning, also when the file is missing or cannot be read.
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
            try
              {
                // Construct an instance of the XmlSerializer with the type
                // of object that is being deserialized.
                XmlSerializer mySerializer = new XmlSerializer(typeof(SupportRequest));
                // To read the file, create a FileStream.
                using (FileStream myFileStream = new FileStream(xmlFilename, FileMode.Open))
                  {
                    // Call the Deserialize method and cast to the object type.
                    SupportRequest supportRequest = (SupportRequest)mySerializer.Deserialize(myFileStream);
                    // XmlFilename is not serialised, so the path is filled in here from the file just
                    // read.
                    supportRequest._xmlFilename = xmlFilename;

                    // Returning inside the using block still closes the file stream.
                    return supportRequest;
                  } // using
              }
            finally
              {
                // return back original culture info
                System.Threading.Thread.CurrentThread.CurrentCulture = ci;
              }
          } // Load

        #endregion
      } // SupportRequest  
  } // namespace TORBENIX.Support.SupportRequest2
