/*
 * Walks SupportForm's device support wizard page by page through button clicks and checks that
 * required fields hold a page back. It then opens the .hss package the wizard writes and reloads
 * the saved request. The open project is saved first so it is packed as Name.prj. New packages are
 * found by comparing the folder's .hss files before and after, and the stored SupportInfo is read
 * back through the form's private static SupportHelper by reflection.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TORBENIX.Projects;
using TORBENIX.Support.SupportRequest2;
using TORBENIX.Tests.Projects;
using Xunit;
using static TORBENIX.Tests.Support.SupportUi;
using DeviceInfoPage = TORBENIX.Support.SupportRequest.SupportRequestDeviceInfoPage;

namespace TORBENIX.Tests.Support
{
    /// <summary>The device wizard collects the open project too, so it runs with the project tests.</summary>
    [Collection("Projects")]
    public class DeviceSupportWizardTests : ProjectsTestBase
    {
        [Fact]
        public void DeviceWizardPutsContactCauseDescriptionAndTheSystemIntoTheLoadablePackage()
        {
            SupportForm.SupportInfo.InfoDevice = new SupportInfoDevice(); // no device from an earlier wizard
            ProjectManager.New(Name);
            ProjectManager.Save();
            // Packages already in the folder are remembered so the one this run writes can be
            // picked out with Except and Single.
            string[] before = Directory.GetFiles(Base.Config.Local, "*.hss");
            using (SupportForm wizard = new SupportForm())
            {
                wizard.Show();
                Pump();
                Assert.IsType<SupportRequestStartPage>(wizard.SelectedPage);
                wizard.NextButton.PerformClick();
                SupportRequestUserInfoPage user = Assert.IsType<SupportRequestUserInfoPage>(wizard.SelectedPage);
                // Back from the user page returns to the start page, then Next goes forward again.
                wizard.BackButton.PerformClick();
                Assert.IsType<SupportRequestStartPage>(wizard.SelectedPage);
                wizard.NextButton.PerformClick();

                // A required field left empty: the page stays, marks it and names it in its error.
                string[] typed = { "Ann Smith", "Main Street 1", "", "ann@example.org" };
                string[] boxes = { "NameTextBox", "StreetTextBox", "CityTextBox", "EmailTextBox" };
                for (int i = 0; i < boxes.Length; i++)
                    user.Controls[boxes[i]].Text = typed[i];
                // CloseMessage is armed before the click, and message() afterwards gives the text
                // of the dialog it closed.
                var message = CloseMessage();
                wizard.NextButton.PerformClick();
                Pump();
                Assert.Same(user, wizard.SelectedPage);
                Assert.Contains(HS.Services.Language.GetString("SupportRequestUserInfoPage.Error.CityTextBox"), message());
                // Only the empty city box gets ErrorColor; the filled name box does not.
                Assert.Equal(user.ErrorColor, user.Controls["CityTextBox"].BackColor);
                Assert.NotEqual(user.ErrorColor, user.Controls["NameTextBox"].BackColor);
                user.Controls["CityTextBox"].Text = "Springfield";
                wizard.NextButton.PerformClick();

                // The device page wants the manufacturer, then collects and closes the wizard.
                DeviceInfoPage device = Assert.IsType<DeviceInfoPage>(wizard.SelectedPage);
                Control group = device.Controls["SpecificationGroup"];
                // The message about the missing manufacturer is closed without reading its text;
                // the page staying put is what proves the check.
                CloseMessage();
                wizard.FinishButton.PerformClick();
                Pump();
                Assert.Same(device, wizard.SelectedPage);
                group.Controls["txtManu"].Text = "Acme";
                ((CheckBox)group.Controls["Cause4CheckBox"]).Checked = true;
                device.Controls["InfoGroup"].Controls["txtInfo"].Text = "The picture stops after ten minutes.";
                wizard.FinishButton.PerformClick();
                // A complete Finish hides the wizard, and the package has been written by then.
                Assert.False(wizard.Visible);
            }

            string package = Directory.GetFiles(Base.Config.Local, "*.hss").Except(before).Single();
            ZipStorer zip = ZipStorer.Open(package, FileAccess.Read);
            string misc = Path.GetTempFileName();
            // Each entry is checked by name, and that name becomes the assert's message when the
            // entry is missing.
            foreach (string entry in new[] { "sysinfo/sysInfoMisc.txt", "sysinfo/sysInfoHardware.txt", "screenshot.png", "log_DVRStation.log", Name + ".prj", "supportRequest.sui" })
                Assert.True(zip.FileExists(entry), entry);
            zip.ExtractFile("sysinfo/sysInfoMisc.txt", misc);
            zip.Close();
            Assert.Contains("Manufacturer: Acme", File.ReadAllText(misc));

            // Load gives back the request as the wizard took it.
            object helper = Static(typeof(SupportForm), "SupportHelper");
            SupportInfo info = (SupportInfo)Call(helper, "Load");
            Call(helper, "Close");
            Assert.Equal("Ann Smith", info.CustomerName);
            Assert.Equal("Springfield", info.CustomerCity);
            // Checking Cause4CheckBox is stored as ,Sampling in ErrorCause.
            Assert.Equal(",Sampling", info.ErrorCause);
            Assert.Equal("Acme", info.InfoDevice.Manufacturer);
            Assert.Equal("The picture stops after ten minutes.", info.InfoDevice.AdditionalDeviceInfo);
        }
    }
}
