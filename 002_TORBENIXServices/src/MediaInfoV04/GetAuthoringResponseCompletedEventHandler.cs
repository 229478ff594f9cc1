namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public delegate void GetAuthoringResponseCompletedEventHandler(object sender, GetAuthoringResponseCompletedEventArgs e);
}
