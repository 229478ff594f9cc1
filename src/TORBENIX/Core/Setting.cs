using System.Configuration;

namespace TORBENIX.Core
{
    /// <summary>
    /// The program's settings by name: those of its settings class (applicationSettings of
    /// TORBENIX.exe.config: the support's mail server and FTP address), else appSettings.
    /// </summary>
    public static class Setting
    {
        public const string Support_Host_PropertyName = "Support_Host";
        public const string Support_Port_PropertyName = "Support_Port";
        public const string Support_Smtp_PropertyName = "Support_Smtp";
        public const string Support_Login_PropertyName = "Support_Login";
        public const string Support_Password_PropertyName = "Support_Password";
        public const string Support_MaxMailSize_PropertyName = "Support_MaxMailSize";

        public static string GetValue(string name, string defaultValue)
        {
            SettingsBase settings = TORBENIX.Services.Properties.Settings.Default;
            return (settings.Properties[name] != null ? (string)settings[name] : null) ?? ConfigurationManager.AppSettings[name] ?? defaultValue;
        }

        public static int GetIntValue(string name, int defaultValue)
        {
            int value;
            return int.TryParse(GetValue(name, null), out value) ? value : defaultValue;
        }
    }
}
