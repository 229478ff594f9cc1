namespace TORBENIX.Services.SupportV04 {
    /// <summary>Status and text answer of a support call</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public class StringResponse {
        /// <remarks/>
        public ResponseInfo Response { get; set; }
        /// <remarks/>
        public string Value { get; set; }
    }
}
