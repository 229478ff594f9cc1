namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetOfflineLicenceKeyCompletedEventHandler(object sender, GetOfflineLicenceKeyCompletedEventArgs e);
}
