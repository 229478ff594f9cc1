namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public delegate void GetMediaResponseCompletedEventHandler(object sender, WebServiceCompletedEventArgs<MediaResponse> e);
}
