namespace TORBENIX.Services.SupportV04 {
    /// <summary>Program function that asks for OEM information</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum FunctionType {
        
        /// <remarks/>
        Start,
        
        /// <remarks/>
        Support,
        
        /// <remarks/>
        Update,
    }
}
