namespace DVR.Conversion
{
    public static class ApplicationHelper
    {
        /// <summary>Lets the windows handle the input and painting that waits (before a screenshot).</summary>
        public static void DoMouseWheels()
        {
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
