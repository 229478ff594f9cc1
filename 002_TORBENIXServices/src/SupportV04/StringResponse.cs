namespace TORBENIX.Services.SupportV04 {
    /// <summary>Status and text answer of a support call</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public class StringResponse {
        
        private ResponseInfo responseField;
        
        private string valueField;
        
        /// <remarks/>
        public ResponseInfo Response {
            get {
                return this.responseField;
            }
            set {
                this.responseField = value;
            }
        }

        /// <remarks/>
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
