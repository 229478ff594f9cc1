namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void SelectLicenceCompletedEventHandler(object sender, WebServiceCompletedEventArgs<ResponseInfo> e);
}
