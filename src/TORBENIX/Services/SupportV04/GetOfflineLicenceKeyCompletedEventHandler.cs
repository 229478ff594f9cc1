namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetOfflineLicenceKeyCompletedEventHandler(object sender, WebServiceCompletedEventArgs<StringResponse> e);
}
