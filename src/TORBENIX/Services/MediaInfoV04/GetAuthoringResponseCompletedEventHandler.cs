namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public delegate void GetAuthoringResponseCompletedEventHandler(object sender, WebServiceCompletedEventArgs<MediaResponse> e);
}
