namespace TORBENIX.Services.SupportV04 {
    /// <summary>Language of texts, as ISO 639-2 code</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum LanguageCode {
        
        /// <remarks/>
        deu,
        
        /// <remarks/>
        eng,
    }
}
