namespace DVR.Scripting.Wizard.Pages
{
    public static class SupportRequestWizard
    {
        /// <summary>The page the support request wizard moves to from its error page (none: the next page).</summary>
        public static object _ID;
    }
}
