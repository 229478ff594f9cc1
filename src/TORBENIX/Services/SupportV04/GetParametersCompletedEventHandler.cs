namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetParametersCompletedEventHandler(object sender, WebServiceCompletedEventArgs<StringResponse> e);
}
