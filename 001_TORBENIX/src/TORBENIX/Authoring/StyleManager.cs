using TORBENIX.Projects.DiskMenus;


namespace TORBENIX.Authoring
{
    /// <summary>
    /// All members are static, so s_styleFilename is one value shared by every caller in the
    /// process.
    /// </summary>
    public class StyleManager
    {
        static string s_styleFilename;

        static string AddExtensionToFilename(string filename)
        {
            return null;
        }

        public static void ApplyToMenu(string style, DiskMenu menu)
        {
        }

        public static void ApplyToMenu(string style, DiskMenu menu, bool changeBgImage)
        {
        }

        /// <summary>
        /// Keeps the menu's background image unless the variant without it is called.
        /// </summary>
        public static void ApplyLastStyleToMenu(DiskMenu menu)
        {
        }

        public static void ApplyLastStyleToMenuWithoutBgImage(DiskMenu menu)
        {
        }
    }
}
