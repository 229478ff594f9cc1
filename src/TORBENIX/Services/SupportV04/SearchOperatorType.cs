namespace TORBENIX.Services.SupportV04 {
    /// <summary>How the words of a support video search are joined</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum SearchOperatorType {
        
        /// <remarks/>
        AND,
        
        /// <remarks/>
        OR,
    }
}
