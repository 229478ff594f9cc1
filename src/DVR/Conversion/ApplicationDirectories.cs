/*
 * The program's data folder, ending with a directory separator.
 */
namespace DVR.Conversion
{
    public static class ApplicationDirectories
    {
        public static string Data => DVR.Helper.SettingsHelper.Path.Data;
    }
}
