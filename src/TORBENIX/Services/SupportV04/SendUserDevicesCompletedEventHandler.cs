namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void SendUserDevicesCompletedEventHandler(object sender, WebServiceCompletedEventArgs<StringResponse> e);
}
