using System;
using System.Linq;
using System.Windows.Forms;
using TORBENIX.Support.SupportRequest2;
using Xunit;

namespace TORBENIX.Tests.Support
{
    [Collection("Support")]
    public class SupportDialogTests
    {
        /// <summary>Runs the action on the first open form of type T (other than the one left out) once it shows.</summary>
        internal static void WhenShown<T>(Action<T> action, Form leftOut = null) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f != leftOut);
                if (form == null)
                    return;
                timer.Dispose();
                action(form);
            };
            timer.Start();
        }

        private static void Pump()
        {
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
        }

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

        [Fact]
        public void DeviceWizardStepsThroughItsPagesAndStaysOnAPageThatRefusesNext()
        {
            using (SupportForm wizard = new SupportForm())
            {
                wizard.Show();
                Pump();
                Assert.IsType<SupportRequestStartPage>(wizard.SelectedPage);
                wizard.NextButton.PerformClick();
                Assert.IsType<SupportRequestUserInfoPage>(wizard.SelectedPage);
                wizard.BackButton.PerformClick();
                Assert.IsType<SupportRequestStartPage>(wizard.SelectedPage);
                wizard.NextButton.PerformClick();
                wizard.NextButton.PerformClick();
                SupportRequestDeviceInfoPage page = Assert.IsType<SupportRequestDeviceInfoPage>(wizard.SelectedPage);

                // Empty device data: the page refuses, shows why and marks the field.
                WhenShown<Form>(form => form.Close(), wizard);
                wizard.FinishButton.PerformClick();
                Pump();
                Assert.Same(page, wizard.SelectedPage);
                Assert.False(wizard.IsDisposed);
                Assert.Equal(page.ErrorColor, page.Controls["txtManu"].BackColor);

                foreach (string box in new[] { "txtManu", "txtDeviceName", "txtWebsite", "txtFirmware" })
                    page.Controls[box].Text = "x";
                ((CheckBox)page.Controls["panel1"].Controls["Cause4CheckBox"]).Checked = true;
                wizard.FinishButton.PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.Equal("x", SupportForm.SupportInfo.InfoDevice.Manufacturer);
                Assert.True(SupportForm.SupportInfo.SelectedCauses.ContainsKey(4));
            }
        }
    }
}
