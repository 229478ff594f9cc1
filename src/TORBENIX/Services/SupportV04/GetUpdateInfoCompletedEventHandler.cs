namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetUpdateInfoCompletedEventHandler(object sender, WebServiceCompletedEventArgs<QueryResponse> e);
}
