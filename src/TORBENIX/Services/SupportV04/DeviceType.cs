namespace TORBENIX.Services.SupportV04 {
    /// <summary>Kind of device in the device list (any: all kinds)</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public enum DeviceType {
        
        /// <remarks/>
        any,
        
        /// <remarks/>
        PcCard,
        
        /// <remarks/>
        Receiver,
        
        /// <remarks/>
        Cam,
        
        /// <remarks/>
        Player,
    }
}
