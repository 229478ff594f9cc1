namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public delegate void GetUserResponseCompletedEventHandler(object sender, WebServiceCompletedEventArgs<UserResponse> e);
}
