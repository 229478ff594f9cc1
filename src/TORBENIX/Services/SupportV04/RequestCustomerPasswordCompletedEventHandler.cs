namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void RequestCustomerPasswordCompletedEventHandler(object sender, WebServiceCompletedEventArgs<ResponseInfo> e);
}
