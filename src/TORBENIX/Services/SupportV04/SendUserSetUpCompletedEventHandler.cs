namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void SendUserSetUpCompletedEventHandler(object sender, WebServiceCompletedEventArgs<StringResponse> e);
}
