/*
 * Drives the message wizard and the support helper through their real pages and steps on the UI
 * thread, using SupportUi to click buttons, pump messages and close message boxes. The first test
 * walks one wizard through the user, type, resume and error pages, checking each refusal on the
 * way. It then checks that a second wizard finds the stored message file, copies it to the
 * clipboard and deletes it. The second test builds a support package through the helper's
 * non-public steps in the order collect system information, open, collect logs, collect device
 * files, close. It then reads the archive and loads the request back from it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using HS.Gui.Wizzard;
using TORBENIX.Support.SupportRequest;
using Xunit;
using static TORBENIX.Tests.Support.SupportUi;

namespace TORBENIX.Tests.Support
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel, so tests sharing the message file,
    /// clipboard and static support state run one at a time.
    /// </summary>
    [Collection("Support")]
    public class MessageWizardTests
    {
        /// <summary>
        /// The wizard writes this file on finish and a later wizard looks for it, so its presence
        /// decides which pages a new wizard shows.
        /// </summary>
        private static string MessageFile => SupportMsg.SupportInfo.SupportMessageFileName;

        /// <summary>OK of the page shown (the message wizard hides its Next button).</summary>
        private static WizzardBasePage Ok(SupportMsg wizard)
        {
            // The page is read before the click so the caller gets the page that was acted on,
            // even when OK moves the wizard on.
            WizzardBasePage page = wizard.SelectedPage;
            Click(page, "OkButton");
            // Pumping lets the page change or message box queued by the click happen before the
            // caller asserts.
            Pump();
            return page;
        }

        [Fact]
        public void MessageWizardStoresTheMessageAndTheNextOneHandsItOnToTheClipboard()
        {
            // Starting without a stored message makes the resume page below offer a new message.
            File.Delete(MessageFile);
            using (SupportMsg wizard = new SupportMsg())
            {
                wizard.Show();
                Pump();
                MessageUserPage user = Assert.IsType<MessageUserPage>(wizard.SelectedPage);
                // A name of only a space is refused: the wizard stays on the user page and shows
                // the user-page error.
                user.TextUserName.Text = " ";
                // CloseMessage is armed before the click because the error box is modal; its timer
                // closes the box, and error() then returns the box's text.
                var error = CloseMessage();
                Ok(wizard);
                Assert.Same(user, wizard.SelectedPage);
                Assert.Contains(HS.Services.Language.GetString("MessageUserPage.Error"), error());
                user.TextUserName.Text = "Bob";
                Ok(wizard);
                MessageTypePage type = Assert.IsType<MessageTypePage>(wizard.SelectedPage);
                // The Playback type chosen here is what the error page later shows as its
                // preselected category.
                type.PlaybackRadio.Checked = true;
                Ok(wizard);

                // Yes: a new message (no stored one to discard), on to the error page.
                SupportRequestResumePage resume = Assert.IsType<SupportRequestResumePage>(wizard.SelectedPage);
                Click(resume, "YesButton");
                SupportRequestErrorPage error2 = Assert.IsType<SupportRequestErrorPage>(wizard.SelectedPage);
                Assert.Equal(HS.Services.Language.GetString("Category.Playback"), error2.Controls["CaseSchemeCbx"].Text);
                // "Other" with cause 7 and no description: the warning, and the page stays without cause 7.
                ComboBox category = (ComboBox)error2.Controls["CaseSchemeCbx"];
                CheckBox other = (CheckBox)error2.Controls["SpecificationGroup"].Controls["Cause7CheckBox"];
                category.SelectedIndex = 3;
                other.Checked = true;
                var lazy = CloseMessage();
                Ok(wizard);
                Assert.Same(error2, wizard.SelectedPage);
                Assert.Contains(HS.Services.Language.GetString("SF_42"), lazy());
                // The refusal also clears the cause 7 box, so the page is left without it.
                Assert.False(other.Checked);
                // A different category, cause 3, a description and a source make the page valid,
                // so the next OK finishes the wizard.
                category.SelectedIndex = 1;
                ((CheckBox)error2.Controls["SpecificationGroup"].Controls["Cause3CheckBox"]).Checked = true;
                error2.Controls["DescriptionGroupBox"].Controls["DescriptionTextBox"].Text = "No sound after the news.";
                error2.Controls["SourceTextBox"].Text = "support@helpdesk.example";
                Ok(wizard);

                // Finished: the message is stored and the wizard resumes on its resume page; OK closes it.
                Assert.True(File.Exists(MessageFile));
                // IsResuming shows that finishing moved the wizard to its resume page instead of
                // closing it.
                Assert.True(wizard.ResumePage.IsResuming);
                Click(wizard.ResumePage, "OkButton");
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
            }
            // The file is read after the wizard is disposed, so this is what stays on disk.
            string stored = File.ReadAllText(MessageFile);
            Assert.Contains("No sound after the news.", stored);
            // Localized strings are looked up through HS.Services.Language, so the check holds in
            // whatever language is loaded.
            Assert.Contains(HS.Services.Language.GetString("SF_20"), stored);
            Assert.Contains("Bob", stored);

            // The next message wizard finds it: No puts it on the clipboard, deletes it and finishes.
            using (SupportMsg wizard = new SupportMsg())
            {
                wizard.Show();
                Pump();
                // The user name is filled in from the stored message.
                Assert.Equal("Bob", ((MessageUserPage)wizard.SelectedPage).TextUserName.Text);
                // Two OKs pass the user and type pages and reach the resume page with its Yes and
                // No buttons.
                Ok(wizard);
                Ok(wizard);
                Click(wizard.SelectedPage, "NoButton");
                Assert.Contains("No sound after the news.", Clipboard.GetText());
                Assert.False(File.Exists(MessageFile));
                Assert.True(wizard.ResumePage.IsResuming);
            }
        }

        [Fact]
        public void SupportPackageHoldsTheRequestTheSystemAndTheFilesAndLoadGivesTheRequestBack()
        {
            // This info is what the package will carry and what Load later reads back.
            SupportInfo info = new SupportInfo { CustomerName = "Carla", CustomerEmail = "carla@example.org", ErrorDescription = "It hangs." };
            // SupportHelper's constructor is non-public, so it is created by reflection with the
            // info as its only argument.
            object helper = Activator.CreateInstance(typeof(SupportHelper), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { info }, null);
            // Writing to the debug log gives CollectLogfiles a log file to put under logfiles/ in
            // the archive.
            DVR.Classes.NamedLog.WriteToDebugLog("support package test");
            string attached = Path.GetTempFileName();
            File.WriteAllText(attached, "device data");
            // The steps run in this order, and Close finishes the archive that ZipStorer opens
            // next.
            Call(helper, "CollectSystemInformation");
            Call(helper, "Open", info);
            Call(helper, "CollectLogfiles");
            // Call picks the method by the runtime types of its arguments, here string and int.
            Call(helper, "CollectDeviceFiles", attached, 0);
            Call(helper, "Close");

            string package = SupportHelper.SupportFilePathTemp;
            ZipStorer zip = ZipStorer.Open(package, FileAccess.Read);
            // Each entry name is passed as the assertion message, so a failure names the missing
            // entry.
            foreach (string entry in new[] { "SysInfo.xml", "SystemInformation.txt", "logfiles/TORBENIX.log", Path.GetFileName(attached) })
                Assert.True(zip.FileExists(entry), entry);
            zip.Close();
            // The log's cached copy is on disk, not a second entry.
            Assert.True(File.Exists(Path.Combine(DVR.Helper.SettingsHelper.Path.Application, "Support", "Logs", "TORBENIX.log")));

            // The ids come from the archive's name: request 12, user 34.
            string named = Path.Combine(Path.GetDirectoryName(package), "torbenix.support.00120034.zip");
            File.Move(package, named);
            // The finally block removes the renamed package even when an assertion fails.
            try
            {
                SupportInfo loaded = new SupportInfo();
                Assert.True(loaded.Load());
                Assert.Equal("Carla", loaded.CustomerName);
                Assert.Equal("It hangs.", loaded.ErrorDescription);
                Assert.Equal(12, loaded.RequestId);
                Assert.Equal(34, loaded.UserID);
            }
            finally
            {
                File.Delete(named);
            }
        }
    }
}
