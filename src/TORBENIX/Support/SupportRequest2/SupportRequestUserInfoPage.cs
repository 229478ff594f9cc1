/*
 * Collects the customer's name, street, city and e-mail address, reading and writing them through
 * SupportInfo. The Fields array drives the page by index: label text keys, text box names, and
 * positions 0 to 3 map to name, address, city and e-mail in both OnEnterPage and OnNextPage, so
 * that order must stay in step.
 */
using System.Drawing;
using System.Windows.Forms;
using HS.Services;

namespace TORBENIX.Support.SupportRequest2
{
    /// <summary>Page of the device wizard: who asks and how to reach them (all fields needed).</summary>
    public class SupportRequestUserInfoPage : SupportRequestPage
    {
        private static readonly string[] Fields = { "NameTextBox", "StreetTextBox", "CityTextBox", "EmailTextBox" };

        private readonly TextBox[] _boxes = new TextBox[Fields.Length];

        public SupportRequestUserInfoPage()
        {
            PageTitle = "SupportRequestUserInfoPage.Title";
            PageDescription = "SupportRequestUserInfoPage.Info";
            for (int i = 0; i < Fields.Length; i++)
            {
                // Rows are 28 pixels apart and each label sits 3 pixels lower than its box; row 2
                // puts the label at y 75 and the box at y 72.
                Controls.Add(new Label { Text = Language.GetString("SupportRequestUserInfoPage." + Fields[i]), Location = new Point(16, 19 + 28 * i), AutoSize = true });
                Controls.Add(_boxes[i] = new TextBox { Name = Fields[i], Location = new Point(120, 16 + 28 * i), Size = new Size(320, 21) });
            }
        }

        public override void OnEnterPage()
        {
            string[] values = { SupportInfo.CustomerName, SupportInfo.CustomerAddress, SupportInfo.CustomerCity, SupportInfo.CustomerEmail };
            for (int i = 0; i < Fields.Length; i++)
                _boxes[i].Text = values[i] ?? "";
        }

        /// <summary>Takes the data; the first field left empty (or an address without '@') is marked and its error shown.</summary>
        public override bool OnNextPage()
        {
            SupportInfo.CustomerName = _boxes[0].Text.Trim();
            SupportInfo.CustomerAddress = _boxes[1].Text.Trim();
            SupportInfo.CustomerCity = _boxes[2].Text.Trim();
            SupportInfo.CustomerEmail = _boxes[3].Text.Trim();
            // Values are stored before the check, so a refused page still keeps what was typed.
            for (int i = 0; i < Fields.Length; i++)
            {
                string text = _boxes[i].Text.Trim();
                int at = text.IndexOf('@');
                // Only the e-mail row (i is 3) gets the '@' test: the sign must follow at least
                // one character and must not end the text, so "a@b" passes while "@b", "ab@" and
                // "ab" fail.
                bool missing = text.Length == 0 || (i == 3 && (at < 1 || at == text.Length - 1));
                MarkErrorForControl(_boxes[i], missing);
                if (missing)
                {
                    ShowError(Language.GetString("SupportRequestUserInfoPage.Error." + Fields[i]));
                    _boxes[i].Focus();
                    return false;
                }
            }
            return true;
        }
    }
}
