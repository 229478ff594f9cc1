/*
 * Checks single support dialogs and pages on their own: the input forms' OK and Cancel results,
 * and the device error page's validation inside a bare wizard. It also covers the device message
 * wizard's first steps and a failed load of a saved request, which must leave the thread culture
 * as it was. Each UI step arms a WhenShown or CloseMessage callback before the call that opens the
 * modal form or box, because that call blocks until the callback closes it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static TORBENIX.Tests.Support.SupportUi;

namespace TORBENIX.Tests.Support
{
    /// <summary>
    /// Sharing the Support collection keeps these tests from running alongside the message wizard
    /// tests.
    /// </summary>
    [Collection("Support")]
    public class SupportDialogTests
    {
        [Fact]
        public void InputDialogReturnsTheTypedTextOnOkAndKeepsTheOldOneOnCancel()
        {
            string text = "old";
            // The callback is registered before Show, which is modal, and it types and accepts
            // from inside that dialog's message loop.
            WhenShown<TORBENIX.Support.InputForm>(form =>
            {
                TextBox box = (TextBox)form.Controls["InputTextBox"];
                // Differing back and fore colors keep the typed text readable.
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
            // Cancel leaves the ref text at the value the first dialog returned.
            Assert.Equal("typed", text);
        }

        [Fact]
        public void DeviceErrorPageWantsACauseOrADescriptionAndADescriptionForSomethingElse()
        {
            // The page fills the static SupportForm.SupportInfo checked at the end, so a fresh one
            // keeps values from earlier tests out.
            TORBENIX.Support.SupportRequest.SupportForm.SupportInfo = new TORBENIX.Support.SupportRequest.SupportInfo();
            var page = new TORBENIX.Support.SupportRequest2.SupportRequestErrorPage();
            using (HS.Gui.Wizzard.WizzardForm wizard = new HS.Gui.Wizzard.WizzardForm())
            {
                wizard.AddPage(page);
                wizard.Show();
                Pump();
                // The first Finish with nothing filled shows SF_26. After cause 7 is checked, the
                // second Finish shows SF_42, and the wizard stays open both times.
                foreach (string key in new[] { "SF_26", "SF_42" })
                {
                    var message = CloseMessage();
                    wizard.FinishButton.PerformClick();
                    Pump();
                    Assert.Contains(HS.Services.Language.GetString(key), message());
                    Assert.True(wizard.Visible);
                    ((CheckBox)page.Controls["Cause7CheckBox"]).Checked = true;
                }
                // With a description and a channel the page is complete, and the asserts below
                // expect cause 7 to be stored as the SF_29 text.
                page.Controls["DescriptionTextBox"].Text = "It restarts.";
                page.Controls["TvChannelTextBox"].Text = "Channel 1";
                wizard.FinishButton.PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
            }
            var info = TORBENIX.Support.SupportRequest.SupportForm.SupportInfo;
            Assert.Equal(HS.Services.Language.GetString("SF_29"), info.ErrorCause);
            Assert.Equal("It restarts.", info.ErrorDescription);
            Assert.Equal("Channel 1", info.ErrorSource);
        }

        [Fact]
        public void DeviceMessageWizardGoesFromItsStartPageToTheMessagePage()
        {
            using (var wizard = new TORBENIX.Support.SupportRequest2.SupportFormMsg())
            {
                wizard.Show();
                Pump();
                Assert.IsType<TORBENIX.Support.SupportRequest2.SupportRequestStartPageMsg>(wizard.SelectedPage);
                wizard.FinishButton.PerformClick();
                Assert.IsType<TORBENIX.Support.SupportRequest2.SupportRequestMsgOnly>(wizard.SelectedPage);
                // Exit answered No keeps the message page.
                CloseMessage();
                // Cancel asks about exiting through a message box, which CloseMessage closes
                // before the pump.
                wizard.CancelButton.PerformClick();
                Pump();
                Assert.True(wizard.Visible);
                Assert.IsType<TORBENIX.Support.SupportRequest2.SupportRequestMsgOnly>(wizard.SelectedPage);
            }
        }

        [Fact]
        public void ASavedRequestThatCannotBeReadLeavesTheCultureAsItWas()
        {
            string file = System.IO.Path.GetTempFileName();
            // The root element is never closed, so the XML cannot be read and Load throws.
            System.IO.File.WriteAllText(file, "<SupportRequest>");
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Setting de-DE makes any culture change by Load visible; the finally block restores
            // the saved culture for other tests.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.ThrowsAny<Exception>(() => TORBENIX.Support.SupportRequest2.SupportRequest.Load(file));
                Assert.Equal("de-DE", System.Threading.Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                System.IO.File.Delete(file);
            }
        }
    }
}
