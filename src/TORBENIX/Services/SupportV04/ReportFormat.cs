namespace TORBENIX.Services.SupportV04 {
    /// <summary>Format of a report's text</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum ReportFormat {
        
        /// <remarks/>
        Text,
        
        /// <remarks/>
        Html,
    }
}
