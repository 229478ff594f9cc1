namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetSupportVideoCompletedEventHandler(object sender, WebServiceCompletedEventArgs<StringResponse> e);
}
