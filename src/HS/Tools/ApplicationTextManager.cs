using HS.Services;

namespace HS.Tools
{
    public static class ApplicationTextManager
    {
        public static string GetString(string key)
        {
            return Language.GetString(key);
        }

        /// <summary>The text of the key, or the fallback (a text in that language) when there is none.</summary>
        public static string GetString(string key, string fallback, HS.Gui.Dialog.Language language)
        {
            return Language.Find(key) ?? fallback;
        }
    }
}
