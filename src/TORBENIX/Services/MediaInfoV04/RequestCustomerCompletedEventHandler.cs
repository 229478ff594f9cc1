namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public delegate void RequestCustomerCompletedEventHandler(object sender, WebServiceCompletedEventArgs<UserResponse> e);
}
