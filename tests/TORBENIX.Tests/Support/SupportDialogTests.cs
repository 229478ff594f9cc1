using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TORBENIX.Tests.Support.SupportUi;

namespace TORBENIX.Tests.Support
{
    [Collection("Support")]
    public class SupportDialogTests
    {
        [Fact]
        public void InputDialogReturnsTheTypedTextOnOkAndKeepsTheOldOneOnCancel()
        {
            string text = "old";
            WhenShown<TORBENIX.Support.InputForm>(form =>
            {
                TextBox box = (TextBox)form.Controls["InputTextBox"];
                Assert.NotEqual(box.BackColor, box.ForeColor);
                box.Text = "typed";
                ((IButtonControl)form.AcceptButton).PerformClick();
            });
            Assert.Equal(DialogResult.OK, TORBENIX.Support.InputForm.Show("Caption", "Title", "Info", "Label", ref text));
            Assert.Equal("typed", text);

            WhenShown<TORBENIX.Support.InputFormMultiline>(form =>
            {
                form.Controls["InputTextBox"].Text = "other";
                ((Form)form).CancelButton.PerformClick();
            });
            Assert.Equal(DialogResult.Cancel, TORBENIX.Support.InputFormMultiline.Show("Caption", "Title", "Info", "Label", ref text));
            Assert.Equal("typed", text);
        }
    }
}
