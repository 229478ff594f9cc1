namespace TORBENIX.Services.SupportV04 {
    /// <remarks/>
    public delegate void GetOemInfoCompletedEventHandler(object sender, GetOemInfoCompletedEventArgs e);
}
