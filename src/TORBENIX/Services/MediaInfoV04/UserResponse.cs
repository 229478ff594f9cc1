namespace TORBENIX.Services.MediaInfoV04 {
    /// <summary>Status and user of a media info call (Code 0: done)</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:MediaInfo")]
    public class UserResponse {
        /// <remarks/>
        public int Code { get; set; }
        /// <remarks/>
        public string Text { get; set; }
        /// <remarks/>
        public int User_ID { get; set; }
        /// <remarks/>
        public int Customer_ID { get; set; }
        /// <remarks/>
        public string Pc_ID { get; set; }
    }
}
