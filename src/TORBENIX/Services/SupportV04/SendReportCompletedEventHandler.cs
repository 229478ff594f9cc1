namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void SendReportCompletedEventHandler(object sender, WebServiceCompletedEventArgs<StringResponse> e);
}
