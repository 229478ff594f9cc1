/*
 * Opens a help topic by launching the help address with application and topic as escaped query
 * values, and shows a failed launch's message in a box.
 */
using System;
using System.Diagnostics;

namespace HS.Gui
{
    public static class HelpService
    {
        public static string CurrentHelpPath => ProductInformation.HelpbaseUrl;

        /// <summary>Opens the help topic of the application in the browser.</summary>
        public static void ShowHelp(string application, string helpPath, string topic)
        {
            try
            {
                // Escaping keeps a topic like "a&b" as "a%26b", so it cannot split the query.
                Process.Start(helpPath + "?app=" + Uri.EscapeDataString(application) + "&topic=" + Uri.EscapeDataString(topic));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, application, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
    }
}
