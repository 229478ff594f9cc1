namespace DVR.Helper
{
    /// <summary>Keys of the settings SettingsHelper reads.</summary>
    public enum Settings
    {
        PathAppLogFiles,
        SupportZipPath
    }
}
