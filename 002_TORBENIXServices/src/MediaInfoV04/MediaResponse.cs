namespace TORBENIX.Services.MediaInfoV04 {
    /// <summary>Status and XML answer of a media or authoring request (Code 0: done)</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:MediaInfo")]
    public class MediaResponse {
        
        private int codeField;
        
        private string textField;
        
        private string xmlField;
        
        /// <remarks/>
        public int Code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        /// <remarks/>
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }

        /// <remarks/>
        public string Xml {
            get {
                return this.xmlField;
            }
            set {
                this.xmlField = value;
            }
        }
    }
}
