namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetLicenceCompletedEventHandler(object sender, WebServiceCompletedEventArgs<LicenceResponse[]> e);
}
