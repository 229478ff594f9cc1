namespace TORBENIX.Services.SupportV04 {
    /// <summary>Recipient of a report</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum ReportTo {
        
        /// <remarks/>
        ProductSupport,
        
        /// <remarks/>
        ForumSupport,
    }
}
