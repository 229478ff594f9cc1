namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public delegate void RequestDemoCompletedEventHandler(object sender, WebServiceCompletedEventArgs<UserResponse> e);
}
