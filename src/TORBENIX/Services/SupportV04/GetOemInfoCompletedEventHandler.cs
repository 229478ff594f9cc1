namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetOemInfoCompletedEventHandler(object sender, WebServiceCompletedEventArgs<QueryResponse> e);
}
