namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetServerDatetimeCompletedEventHandler(object sender, WebServiceCompletedEventArgs<StringResponse> e);
}
