namespace TORBENIX.Services.SupportV04 {
    /// <summary>Kind of report</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum ReportType {
        
        /// <remarks/>
        SupportRequest,
        
        /// <remarks/>
        Message,
        
        /// <remarks/>
        Error,
    }
}
