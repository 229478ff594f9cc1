namespace HS.Gui
{
    public static class Dialog
    {
        /// <summary>The language of a dialog's text.</summary>
        public enum Language
        {
            Deutsch,
            English
        }
    }
}
