/*
 * Asks for the sender's name, filling the box from SupportInfo.CustomerName when it is empty on
 * entry. The wizard goes on only with a non-blank name, which is stored in SupportInfo and in the
 * agent parameters.
 */
using System.Drawing;
using System.Windows.Forms;
using HS.Gui.Wizzard;
using HS.Services;

namespace TORBENIX.Support.SupportRequest
{
    /// <summary>First page of the message wizard: who sends the message (at first the name of the last request).</summary>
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

        public override void OnEnterPage()
        {
            // Only an empty box is filled, so a name typed earlier is kept when the page is
            // entered again.
            if (TextUserName.Text.Length == 0)
                TextUserName.Text = SupportInfo.CustomerName ?? "";
        }

        /// <summary>A name is needed; it goes with the message.</summary>
        public override bool OnNextPage()
        {
            // Trimming makes a name of only spaces count as empty.
            string name = TextUserName.Text.Trim();
            // The flag is passed on every try and is false once a name is given.
            MarkErrorForControl(TextUserName, name.Length == 0);
            if (name.Length == 0)
            {
                ShowError(Language.GetString("MessageUserPage.Error"));
                return false;
            }
            SupportInfo.CustomerName = name;
            MCAgentWizzard.agentParameters.Properties.SetProperty("UserName", name);
            return true;
        }
    }
}
