/*
 * Extension that opens a help-centre page by launching its address and shows the error message
 * when the launch fails.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace HS.Gui.Helper
{
    public static class WebHelpHelper
    {
        public enum HelpFlags
        {
            Null
        }

        /// <summary>Opens the help page of the help centre in the browser.</summary>
        public static void ShowWebHelp(this Control control, string baseUrl, string page, HelpFlags flags)
        {
            try
            {
                // Trailing slashes are trimmed, so "base/" with "/p" gives "base/p"; a page
                // without a leading slash is appended directly.
                Process.Start(baseUrl.TrimEnd('/') + page);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, ProductInformation.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
