/*
 * Shows four radio buttons in one column, one per message category, with Recording checked at
 * first. The buttons are public so other code can read which one is checked.
 */
using System.Drawing;
using System.Windows.Forms;
using HS.Services;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>Page of the message wizard: what the message is about (the error page takes its category from it).</summary>
    public class MessageTypePage : SupportRequestPage
    {
        /// <summary>
        /// Rows 0 to 3 follow the order of SupportHelper.UserMessageCategory, so a button's row is
        /// its index there.
        /// </summary>
        public readonly RadioButton RecordingRadio = Radio("Category.Recording", 0, true);
        public readonly RadioButton PlaybackRadio = Radio("Category.Playback", 1, false);
        public readonly RadioButton EPGRadio = Radio("Category.EPG", 2, false);
        public readonly RadioButton OtherRadio = Radio("Category.Other", 3, false);

        public MessageTypePage()
        {
            PageTitle = "MessageTypePage.Title";
            PageDescription = "MessageTypePage.Info";
            Controls.AddRange(new Control[] { RecordingRadio, PlaybackRadio, EPGRadio, OtherRadio });
        }

        private static RadioButton Radio(string key, int row, bool check)
        {
            // Each row sits 26 pixels below the one before: row 3 is at y = 16 + 78 = 94.
            return new RadioButton { Text = Language.GetString(key), Location = new Point(16, 16 + 26 * row), AutoSize = true, Checked = check };
        }
    }
}
