namespace TORBENIX.Services.SupportV04 {
    /// <summary>Format of the server time: ATOM (ISO 8601), RFC 2822 or Unix seconds</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum DatetimeFormat {
        
        /// <remarks/>
        ATOM,
        
        /// <remarks/>
        RFC2822,
        
        /// <remarks/>
        Timestamp,
    }
}
