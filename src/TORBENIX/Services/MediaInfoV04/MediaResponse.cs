namespace TORBENIX.Services.MediaInfoV04 {
    /// <summary>Status and XML answer of a media or authoring request (Code 0: done)</summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:MediaInfo")]
    public class MediaResponse {
        /// <remarks/>
        public int Code { get; set; }
        /// <remarks/>
        public string Text { get; set; }
        /// <remarks/>
        public string Xml { get; set; }
    }
}
