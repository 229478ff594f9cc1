using DVR.Basics;

namespace DVR.Helper
{
    public static class SettingsHelper
    {
        public static class Path
        {
            /// <summary>The program's folder for its own files (local application data, TORBENIX).</summary>
            public static string Application => UserData.GetUserDirectory("");

            public static string Data => UserData.GetUserDirectory("");
        }

        /// <summary>The setting's value: the log folder (relative to Path.Data) or the pending support archive's name.</summary>
        public static string GetString(Settings setting)
        {
            switch (setting)
            {
                case Settings.PathAppLogFiles:
                    return "Log";
                default:
                    return TORBENIX.Support.SupportRequest.SupportHelper.CreateZipName(0, 0);
            }
        }
    }
}
