namespace TORBENIX.Services.MediaInfoV04 {
    /// <summary>Status and user of a media info call (Code 0: done)</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:MediaInfo")]
    public class UserResponse {
        
        private int codeField;
        
        private string textField;
        
        private int user_IDField;
        
        private int customer_IDField;
        
        private string pc_IDField;
        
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
        public int User_ID {
            get {
                return this.user_IDField;
            }
            set {
                this.user_IDField = value;
            }
        }

        /// <remarks/>
        public int Customer_ID {
            get {
                return this.customer_IDField;
            }
            set {
                this.customer_IDField = value;
            }
        }

        /// <remarks/>
        public string Pc_ID {
            get {
                return this.pc_IDField;
            }
            set {
                this.pc_IDField = value;
            }
        }
    }
}
