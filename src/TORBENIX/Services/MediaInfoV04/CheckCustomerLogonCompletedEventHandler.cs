namespace TORBENIX.Services.MediaInfoV04 {
    /// <remarks/>
    public delegate void CheckCustomerLogonCompletedEventHandler(object sender, WebServiceCompletedEventArgs<UserResponse> e);
}
