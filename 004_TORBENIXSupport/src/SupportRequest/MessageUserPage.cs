using System.Drawing;
using System.Windows.Forms;
using HS.Services;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>First page of the message wizard: the user's name (the page itself is P09's to write).</summary>
    public class MessageUserPage : SupportRequestPage
    {
        public readonly TextBox TextUserName = new TextBox { Name = "TextUserName", Location = new Point(120, 16), Size = new Size(320, 21) };

        public MessageUserPage()
        {
            PageTitle = "MessageUserPage.Title";
            PageDescription = "MessageUserPage.Info";
            Controls.Add(new Label { Text = Language.GetString("MessageUserPage.UserName"), Location = new Point(8, 19), AutoSize = true });
            Controls.Add(TextUserName);
        }
    }
}
