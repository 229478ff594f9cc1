namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void SelectReceiverCompletedEventHandler(object sender, WebServiceCompletedEventArgs<ResponseInfo> e);
}
