using System.Resources;

namespace HS.Services
{
    /// <summary>
    /// The texts of the support part, by key (Language.resx beside this file). Every text service of
    /// the part (ApplicationTextManager, Base.Lang, Texts, SupportHandler.GetInfo/GetError/GetMessage,
    /// Application.GetInfo) reads them here.
    /// </summary>
    public static class Language
    {
        private static readonly ResourceManager _texts = new ResourceManager(typeof(Language));

        /// <summary>The text of the key; the key itself when there is none (so a text passes unchanged).</summary>
        public static string GetString(string key)
        {
            return Find(key) ?? key ?? "";
        }

        /// <summary>The text of the key, or null.</summary>
        internal static string Find(string key)
        {
            return string.IsNullOrEmpty(key) ? null : _texts.GetString(key);
        }
    }
}
