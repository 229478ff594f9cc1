namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetDeviceListCompletedEventHandler(object sender, WebServiceCompletedEventArgs<QueryResponse> e);
}
