namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public delegate void GetMediaResponseCompletedEventHandler(object sender, GetMediaResponseCompletedEventArgs e);
}
