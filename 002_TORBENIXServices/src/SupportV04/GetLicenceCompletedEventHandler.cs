namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetLicenceCompletedEventHandler(object sender, GetLicenceCompletedEventArgs e);
}
