/*
 * Sends support requests end to end through the real editor and device wizard and checks what
 * arrives: the mail in the fixture's Maildir, the package in its FTP folder and the report JSON in
 * the web service fixture's store. Send and CollectDeviceRequest drive the two wizards.
 * SavedRequests opens the list of saved device requests and runs a step with one of them selected.
 * Each check compares a folder's files before and after, so only the file the request produced is
 * read. Tests first remove any pending request, because a pending one changes the first page the
 * editor shows.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TORBENIX.Support.SupportRequest;
using Device = TORBENIX.Support.SupportRequest2;
using TORBENIX.Tests.Services;
using Xunit;
using static TORBENIX.Tests.Support.SupportUi;

namespace TORBENIX.Tests.Support
{
    /// <summary>Sending support requests to the stand-in ends: mail (SMTP), package (FTP), report (web service).</summary>
    [Collection("WebServices")]
    public class SupportTransferTests : TORBENIX.Tests.Projects.ProjectsTestBase, IClassFixture<SupportEndsFixture>
    {
        /// <summary>
        /// Gives the folder where the web service fixture stores the reports it receives.
        /// </summary>
        private readonly WebServicesFixture web;
        private readonly SupportEndsFixture ends;

        public SupportTransferTests(WebServicesFixture web, SupportEndsFixture ends)
        {
            this.web = web;
            this.ends = ends;
        }

        /// <summary>
        /// Delivered mails land in the Maildir's new folder. Until the first mail arrives that
        /// folder may not exist, and the list is then empty.
        /// </summary>
        private string[] Mails => Directory.Exists(Path.Combine(ends.Mails, "new")) ? Directory.GetFiles(Path.Combine(ends.Mails, "new")) : new string[0];

        /// <summary>
        /// Fills the four contact boxes by their control names, which the editor's and the device
        /// wizard's contact pages share.
        /// </summary>
        private static void TypeContact(Control page)
        {
            string[] typed = { "Ann Smith", "Main Street 1", "Springfield", "ann@example.org" };
            string[] boxes = { "NameTextBox", "StreetTextBox", "CityTextBox", "EmailTextBox" };
            for (int i = 0; i < boxes.Length; i++)
                page.Controls[boxes[i]].Text = typed[i];
        }

        /// <summary>
        /// The editor (shown as the Help menu shows it, over the main window) collects, takes Ann's contact data and whether to
        /// attach the project and a screenshot, mails at the confirmation's Upload and answers the upload confirmation with the button given.
        /// </summary>
        private static DialogResult Send(string confirmButton, bool attach = true)
        {
            // Registered before ShowDialog, which blocks. The ready check waits until Next is
            // enabled, that is until the editor has finished collecting.
            WhenShown<SupportRequestEditor>(editor =>
            {
                Assert.IsType<SupportRequestCollectPage>(editor.SelectedPage);
                editor.NextButton.PerformClick();
                TypeContact(editor.SelectedPage);
                ((CheckBox)editor.SelectedPage.Controls["AddScreenshot"]).Checked = ((CheckBox)editor.SelectedPage.Controls["AddProjectCheckBox"]).Checked = attach;
                if (!attach)
                    OverTheLimitThenBack(editor);
                editor.NextButton.PerformClick();
                Control confirm = Assert.IsType<SupportRequestConfirmUploadPage>(editor.SelectedPage);
                // Armed before Upload, so the confirmation form that Upload opens gets the chosen
                // button clicked.
                WhenShown<SupportUploadConfirm>(form => ((Button)form.Controls[confirmButton]).PerformClick());
                Click(confirm, "Upload");
                // Only a confirmed upload is expected to fill the progress bar to 100.
                if (confirmButton == "Upload")
                    Assert.Equal(100, ((ProgressBar)editor.SelectedPage.Controls["UploadProgressBar"]).Value);
            }, editor => editor.NextButton.Enabled);
            // A MainWindow is open, as it is when the Help menu opens the editor; the editor's
            // dialog result is returned.
            using (new MainWindow())
            using (SupportRequestEditor editor = new SupportRequestEditor())
                return editor.ShowDialog();
        }

        /// <summary>
        /// On the contact page, Bea's file over the size limit chosen, with nothing else to leave out, keeps the page; without a
        /// limit it goes on, and Back from the confirmation shows her name again.
        /// </summary>
        private static void OverTheLimitThenBack(SupportRequestEditor editor)
        {
            Control contact = editor.SelectedPage;
            contact.Controls["NameTextBox"].Text = "Bea Jones";
            string file = Path.GetTempFileName();
            // The 600 * 1024-byte file is meant to exceed the limit of 512 set below, and with
            // logs and device files unchecked nothing else can be left out.
            File.WriteAllBytes(file, new byte[600 * 1024]);
            // The page takes the chosen file's path from the label's Tag.
            contact.Controls["FilenameLabel"].Tag = file;
            foreach (string box in new[] { "AddFileCheckBox", "AddLogsCheckBox", "AddDeviceFiles" })
                ((CheckBox)contact.Controls[box]).Checked = box == "AddFileCheckBox";
            contact.Controls["FileSizeComboBox"].Text = "512";
            editor.NextButton.PerformClick();
            Assert.Same(contact, editor.SelectedPage);
            contact.Controls["FileSizeComboBox"].Text = "0";
            editor.NextButton.PerformClick();
            Assert.IsType<SupportRequestConfirmUploadPage>(editor.SelectedPage);
            // Back returns to the contact page, which must still hold the name typed here.
            editor.BackButton.PerformClick();
            Assert.Equal("Bea Jones", contact.Controls["NameTextBox"].Text);
        }

        [Fact]
        public void RequestGoesAsMailWithItsAttachmentsAndItsPackageWithWhatWasChosenToTheFtpServer()
        {
            // Clearing any pending request makes the editor open on its collect page.
            SupportHelper.RemovePendingRequest();
            // A saved project gives the package a project file to include.
            TORBENIX.Projects.ProjectManager.New(Name);
            TORBENIX.Projects.ProjectManager.Save();
            // The mails already present are recorded, so exactly one new mail can be picked out
            // afterwards.
            string[] before = Mails;
            Assert.Equal(DialogResult.OK, Send("Upload"));

            string mail = File.ReadAllText(Mails.Except(before).Single());
            Assert.Contains("ann@example.org", mail.Split('\n').First(l => l.StartsWith("From:")));
            Assert.Contains("Springfield", mail);
            foreach (string file in new[] { "sysinfo.txt", "screenshot.png" })
                Assert.Contains("attachment; filename=" + file, mail, System.StringComparison.OrdinalIgnoreCase);
            // The package keeps its temporary file name on the FTP server.
            string package = Path.Combine(ends.Ftp, Path.GetFileName(SupportHelper.SupportFilePathTemp));
            string[] chosen = { "Project/" + Name + ".prj", "Screenshot.png" };
            using (ZipStorer zip = ZipStorer.Open(package, FileAccess.Read))
                Assert.All(chosen.Append("SysInfo.xml"), file => Assert.True(zip.FileExists(file), file));
            // A completed upload leaves no pending request.
            Assert.False(SupportHelper.HasPendingRequest);

            // A second send without attachments uploads under the same name, so the project and
            // the screenshot must now be missing from the package.
            Send("Upload", false);
            using (ZipStorer zip = ZipStorer.Open(package, FileAccess.Read))
                Assert.All(chosen, file => Assert.False(zip.FileExists(file), file));
        }

        [Fact]
        public void CancelledUploadConfirmationSendsNoPackageAndTheNextRequestOffersToDropIt()
        {
            SupportHelper.RemovePendingRequest();
            string[] before = Directory.GetFiles(ends.Ftp);
            // Cancel in the upload confirmation leaves the FTP folder unchanged and the request
            // pending.
            Send("Cancel");
            Assert.Equal(before, Directory.GetFiles(ends.Ftp));
            Assert.True(SupportHelper.HasPendingRequest);

            WhenShown<SupportRequestEditor>(editor =>
            {
                // With a pending request the editor opens on the ready page; No drops the request
                // and moves to the collect page.
                Click(Assert.IsType<SupportRequestReadyPage>(editor.SelectedPage), "NoButton");
                Assert.False(SupportHelper.HasPendingRequest);
                Assert.IsType<SupportRequestCollectPage>(editor.SelectedPage);
                editor.Close();
            });
            using (SupportRequestEditor editor = new SupportRequestEditor())
                editor.ShowDialog();
        }

        /// <summary>The device wizard collects Ann's request about an Acme device (and keeps it as a saved request); its package.</summary>
        private static string CollectDeviceRequest()
        {
            Device.SupportHelper.RemovePendingRequest();
            using (Device.SupportForm wizard = new Device.SupportForm())
            {
                wizard.Show();
                Pump();
                // Next moves from the start page to the contact page, and the second Next moves to
                // the page with the manufacturer box.
                wizard.NextButton.PerformClick();
                TypeContact(wizard.SelectedPage);
                wizard.NextButton.PerformClick();
                wizard.SelectedPage.Controls["SpecificationGroup"].Controls["txtManu"].Text = "Acme";
                wizard.FinishButton.PerformClick();
            }
            // The wizard's SupportHelper is a static property read by reflection, and its
            // SupportFilePath names the saved package.
            object helper = Static(typeof(Device.SupportForm), "SupportHelper");
            return (string)helper.GetType().GetProperty("SupportFilePath").GetValue(helper);
        }

        /// <summary>Selects the package's request in the list; false when it is not listed.</summary>
        private static bool Select(ListBox list, string package)
        {
            // Requests are matched by SampleFilename. FirstOrDefault gives null when none matches,
            // which clears the selection and makes the method return false.
            list.SelectedItem = list.Items.Cast<Device.SupportRequest>().FirstOrDefault(r => r.SampleFilename == package);
            return list.SelectedItem != null;
        }

        /// <summary>Opens the saved requests (as the Help menu does), runs the action on the list with the package's request selected, then closes it.</summary>
        private static void SavedRequests(string package, Action<Form, ListBox> action)
        {
            // Armed before ShowDialog; the callback closes the form so that ShowDialog returns.
            WhenShown<Device.SupportRequestsForm>(form =>
            {
                ListBox list = (ListBox)form.Controls["RequestList"];
                Assert.True(Select(list, package));
                action(form, list);
                form.Close();
            });
            using (Device.SupportRequestsForm form = new Device.SupportRequestsForm())
                form.ShowDialog();
        }

        /// <summary>
        /// The web service fixture names each received report report-*.json in its store.
        /// </summary>
        private string[] Reports => Directory.GetFiles(web.Store, "report-*.json");

        [Fact]
        public void SavedRequestIsListedResumedAndSentAsReportAndPackage()
        {
            string package = CollectDeviceRequest();
            string[] before = Reports;
            SavedRequests(package, (form, list) =>
            {
                Assert.Contains("Acme", ((Device.SupportRequest)list.SelectedItem).Title);
                WhenShown<Device.SupportForm>(wizard =>
                {
                    // The attachments are set here, so the report must list them separated by
                    // commas.
                    Device.SupportForm.SupportInfo.Attachments = new System.Collections.Generic.List<string> { "picture.png", "log.txt" };
                    Control ready = Assert.IsType<Device.SupportRequestReadyPage>(wizard.SelectedPage);
                    ((CheckBox)ready.Controls["AgreeBox"]).Checked = true;
                    Click(ready, "YesButton");
                    Assert.IsType<SupportRequestMsgFinish>(wizard.SelectedPage);
                    wizard.FinishButton.PerformClick();
                });
                // Resume opens the device wizard handled above. Once the request has been sent, it
                // is gone from the list.
                Click(form, "ResumeButton");
                Assert.False(Select(list, package));
            });

            string report = File.ReadAllText(Reports.Except(before).Single());
            Assert.Contains("ann@example.org", report);
            Assert.Contains("Acme", report);
            // lists give their items; no line gives a type's name
            Assert.Contains("Attachments: picture.png, log.txt", report);
            Assert.DoesNotContain("System.", report);
            Assert.DoesNotContain("SupportInfoDevice", report);
            // The package reaches the FTP folder under its own file name.
            Assert.True(File.Exists(Path.Combine(ends.Ftp, Path.GetFileName(package))));
            Assert.False(Device.SupportHelper.HasPendingRequest);
        }

        [Fact]
        public void UnreachableServiceGivesTheTransferPageErrorAndTheMessageGoesOnlyOnceComplete()
        {
            string package = CollectDeviceRequest();
            SettingsBase settings = (SettingsBase)typeof(TORBENIX.Services.DeviceInfoService).Assembly.GetType("TORBENIX.Services.Properties.Settings").GetProperty("Default").GetValue(null);
            // The real service address is kept so it can be restored after the failure.
            string service = (string)settings["Services_SupportV04_SupportV04Service"];
            string[] before = Reports;
            SavedRequests(package, (form, list) =>
            {
                WhenShown<Device.SupportForm>(wizard =>
                {
                    // A free port with nothing listening on it makes the report service
                    // unreachable.
                    settings["Services_SupportV04_SupportV04Service"] = "http://127.0.0.1:" + SupportEndsFixture.FreePort() + "/Support.php";
                    Control ready = wizard.SelectedPage;
                    ((CheckBox)ready.Controls["AgreeBox"]).Checked = true;
                    var error = CloseMessage();
                    Click(ready, "YesButton");
                    Assert.Contains(HS.Services.Language.GetString("V.Support.Request.Transfer.Error.NotSent"), error());
                    LinkLabel link = (LinkLabel)wizard.SelectedPage.Controls["linkSendMsgFaild"];
                    Assert.True(link.Visible);
                    // OnLinkClicked is protected, so it is invoked by reflection to follow the
                    // link as a click would.
                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(null) });

                    // The message page sends nothing while the contact data is incomplete.
                    settings["Services_SupportV04_SupportV04Service"] = service;
                    Control message = Assert.IsType<Device.SupportRequestMsgOnly>(wizard.SelectedPage);
                    message.Controls["PersonalDataGroup"].Controls["NameTextBox"].Text = "";
                    message.Controls["AddInfoGroupBox"].Controls["txtSubject"].Text = "No picture";
                    // This closes the box shown for the incomplete contact data, and the report
                    // folder is then checked to be unchanged.
                    CloseMessage();
                    wizard.FinishButton.PerformClick();
                    Pump();
                    Assert.Equal(before, Reports);
                    message.Controls["PersonalDataGroup"].Controls["NameTextBox"].Text = "Ann Smith";
                    // With the name filled in again, the message is complete and is sent.
                    wizard.FinishButton.PerformClick();
                });
                Click(form, "ResumeButton");

                // Not sent, so still saved: Remove deletes it with its package.
                Assert.True(Select(list, package));
                Click(form, "RemoveButton");
                Assert.False(Select(list, package));
            });

            // Only the completed message produced a report, and that report carries the subject
            // typed on the message page.
            Assert.Contains("No picture", File.ReadAllText(Reports.Except(before).Single()));
            // Remove also deleted the package file.
            Assert.False(File.Exists(package));
        }
    }
}
