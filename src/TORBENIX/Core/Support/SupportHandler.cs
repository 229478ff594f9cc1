using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Windows.Forms;
using DVR.Basics;
using HS.Services;
using TORBENIX.GuiTools;
using TORBENIX.Projects;
using SupportForm = TORBENIX.Support.SupportRequest.SupportForm;
using SupportHelper = TORBENIX.Support.SupportRequest.SupportHelper;

namespace TORBENIX.Core.Support
{
    /// <summary>
    /// The support of the editor: the sender's data and the support addresses, the collected system
    /// information and screenshot, texts by key, and the mail (SMTP server of the settings Support_Host,
    /// Support_Port) and upload (FTP, SupportUploader) of the request.
    /// </summary>
    public class SupportHandler
    {
        /// <summary>The values the editor's pages hand on to each other (the transfer's package count and number).</summary>
        private readonly Core.PropertyBag _properties;

        public SupportHandler(Core.PropertyBag properties)
        {
            _properties = properties;
        }

        // What the contact page attaches by default.
        public static bool AddScreenshot = true;
        public static bool AddProject = true;
        public static bool AddDeviceFiles;
        public static bool AddLib = true;
        public static bool AddFile;

        public delegate void OnProgressEventHandler(object sender, int progress);

        /// <summary>Progress (0-100) of the transfer.</summary>
        public event OnProgressEventHandler OnProgress;

        public bool AllowResending { get; set; }
        public int AttachmentsSize { get; set; } = 10240;
        public string Street { get; set; }
        public string City { get; set; }
        public string SenderName { get; set; }
        public string SenderEMail { get; set; }
        public string ContactMail { get; set; }
        public string SupportMail { get; set; }
        public string Host { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string SmtpMode { get; set; }
        public SmtpConfig SmtpConfig { get; } = new SmtpConfig();
        public string DialogCaption { get; set; }
        public string ErrorMessage { get; set; }
        public string MailText { get; set; }

        /// <summary>The file the user chose to attach (contact page).</summary>
        public string AttachmentFile { get; set; }
        public MailData DataMail { get; private set; } = new MailData();
        public object SessionData { get; set; }
        public bool IsBlocked { get; set; }

        /// <summary>Result of the last transfer; TaskCanceled when it was cancelled.</summary>
        public object TaskResult { get; set; }
        public object TaskCanceled { get; } = new object();

        public string ConfigPath => UserData.GetUserDirectory("Support") + "support.attributes";
        public string DataPath => UserData.GetUserDirectory("Support");
        public SupportAttributes Attributes => new SupportAttributes(ConfigPath);

        /// <summary>Tables of the support data (e.g. "UpdateInfo").</summary>
        public DataSet Data { get; } = new DataSet("Support");

        public SysInfoHandler SysInfoHandler { get; } = new SysInfoHandler();
        public SupportFile SysInfoFile { get; } = new SupportFile();
        public SupportFile ScreenshotFile { get; } = new SupportFile { Path = Screenshot.Path };

        public object GetXmlData(string table)
        {
            return Data.Tables[table];
        }

        public string GetInfo(string key)
        {
            return Language.GetString(key);
        }

        public string GetInfo(string key, string extra)
        {
            return Language.GetString(key) + "\n\n" + extra;
        }

        public string GetMessage(string key)
        {
            return Language.GetString(key);
        }

        public string GetError(string key)
        {
            return Language.GetString(key);
        }

        /// <summary>The text of the key (else defaultText) with {0}, {1}, ... filled from args.</summary>
        public string GetError(string key, string[] args, string defaultText)
        {
            return string.Format(Language.Find(key) ?? defaultText, args);
        }

        public string ErrorToString(Exception e)
        {
            return e.Message;
        }

        /// <summary>The control's text, or the default when it is empty.</summary>
        public string GetControlValue(Control control, string defaultValue)
        {
            return string.IsNullOrEmpty(control.Text) ? defaultValue : control.Text;
        }

        /// <summary>Shows the value in the control (selects it in a list).</summary>
        public void SetControlValue(Control control, string value)
        {
            ComboBox box = control as ComboBox;
            if (box != null && box.Items.Contains(value))
                box.SelectedItem = value;
            else if (box == null || box.DropDownStyle != ComboBoxStyle.DropDownList)
                control.Text = value;
        }

        /// <summary>
        /// The control's trimmed text; when it is empty (or, for an address, has no '@') the control is
        /// marked, the error of the key shown, IsBlocked set and null returned.
        /// </summary>
        public string ValidateControlInput(Control control, string errorKey)
        {
            string value = control.Text.Trim();
            bool address = errorKey.Contains("EmailTextBox.Error.ContactUser") || control.Name == "EmailTextBox";
            if (value.Length == 0 || (address && value.IndexOf('@') <= 0))
            {
                control.BackColor = System.Drawing.Color.LightPink;
                ErrorMessage = GetError(errorKey);
                MessageForm.Show(control.FindForm(), ErrorMessage, global::TORBENIX.Support.Application.Name, VRIcons.Warning);
                IsBlocked = true;
                return null;
            }
            control.BackColor = System.Drawing.SystemColors.Window;
            return value;
        }

        /// <summary>Worker step: reads the sender's data kept from the last request.</summary>
        public void LoadSupportInfo()
        {
            SupportAttributes attributes = Attributes;
            SenderName = attributes["Sender.Name"] ?? SenderName;
            Street = attributes["Sender.Street"] ?? Street;
            City = attributes["Sender.City"] ?? City;
            SenderEMail = attributes["Sender.EMail"] ?? SenderEMail;
        }

        /// <summary>Keeps the sender's data for the next request.</summary>
        public void SaveProperties()
        {
            using (SupportAttributes attributes = Attributes)
            {
                attributes["Sender.Name"] = SenderName;
                attributes["Sender.Street"] = Street;
                attributes["Sender.City"] = City;
                attributes["Sender.EMail"] = SenderEMail;
                attributes.Save();
            }
        }

        /// <summary>Worker step: writes the system information into SysInfoHandler.Info's file.</summary>
        public void OnSysInfo()
        {
            try
            {
                SysInfo info = SysInfoHandler.Info;
                info.Directory.Create();
                string[] lines =
                {
                    "OS: " + Environment.OSVersion.VersionString,
                    "CLR: " + Environment.Version,
                    "64 bit: " + Environment.Is64BitOperatingSystem,
                    "Processors: " + Environment.ProcessorCount,
                    "Machine: " + Environment.MachineName,
                    "Program: " + global::TORBENIX.Support.Application.Name + " " + global::TORBENIX.Support.Application.ProductVersion,
                    "Screen: " + Screen.PrimaryScreen.Bounds.Size,
                    "Devices: " + string.Join(", ", Base.Config.ConnectedDevices)
                };
                File.WriteAllLines(info.File, lines);
                // The session's data as the mail gives it; the confirm page adds to it after "[Info]".
                SessionData = "    [Info]   " + string.Join("\n    ", lines) + "\n";
                SysInfoFile.Path = info.Directory.FullName;
                SysInfo.HasError = false;
            }
            catch (Exception e)
            {
                SysInfo.HasError = true;
                HS.Services.Log.Error("Support - SysInfo - " + e.Message);
            }
        }

        /// <summary>Takes the screenshot of the support data.</summary>
        public void CreateScreenshot()
        {
            new ScreenshotHandler().Create(GetType().Assembly, null);
        }

        /// <summary>Worker step: loads the customized support questions (this program ships none).</summary>
        public void LoadQuestions()
        {
        }

        /// <summary>Worker step: writes the customized support questions for the request (none).</summary>
        public void ExportCustomizedQuestions()
        {
        }

        /// <summary>Puts the mail together: its text and the files chosen to go with it.</summary>
        public void SelectData()
        {
            DataMail = new MailData { Text = MailText ?? "" };
            foreach (object item in SysInfoFile.Items)
                if (item is SysInfo info && File.Exists(info.File))
                    DataMail.Attachments.Add(info.File);
            if (AddScreenshot && File.Exists(ScreenshotFile.Path))
                DataMail.Attachments.Add(ScreenshotFile.Path);
            if (AddLib)
                DataMail.Attachments.AddRange(Directory.GetFiles(UserData.GetUserDirectory("Log")));
            string project = ProjectManager.Current == null ? null : Paths.GetProjectFile(ProjectManager.Current.Name);
            if (AddProject && File.Exists(project))
                DataMail.Attachments.Add(project);
            if (AddFile && File.Exists(AttachmentFile))
                DataMail.Attachments.Add(AttachmentFile);
        }

        internal void RaiseProgress(int progress)
        {
            OnProgress?.Invoke(this, progress);
        }

        /// <summary>
        /// Mails the request (the sender's data and the session's data) with the files SelectData chose
        /// to the support; false (and the error shown) when it could not be sent.
        /// </summary>
        public bool SendMail()
        {
            if (DataMail.Attachments.Count == 0)
                SelectData();
            string text = "Name: " + SenderName + "\nStreet: " + Street + "\nCity: " + City + "\nE-mail: " + SenderEMail + "\n\n" + SessionData + "\n" + DataMail.Text;
            bool sent = Send(GetInfo("SupportRequest") + ": " + SenderName, text, DataMail.Attachments);
            if (!sent)
                MessageForm.Show(null, GetError("Support.SupportRequestTransferPage.Error.SentFailure", new[] { global::TORBENIX.Support.Application.Name, "support", SupportMail }, "Your Mail to {2} could not be sent.") + "\n\n" + ErrorMessage, global::TORBENIX.Support.Application.Name, VRIcons.Warning);
            TaskResult = sent;
            return sent;
        }

        /// <summary>Mails the message (MailText) with the device info to the support; attributes tell where and when it went.</summary>
        public bool MailSender(Form owner, string deviceInfo, out string attributes, out string error)
        {
            bool sent = Send(GetInfo(DialogCaption), MailText + "\n\n" + deviceInfo, new string[0]);
            attributes = sent ? SupportMail + ";" + DateTime.Now.ToString("s") : null;
            error = ErrorMessage;
            return sent;
        }

        /// <summary>
        /// Uploads the support package after the user confirmed it: the pending one, else one built now
        /// from the request and the chosen files (as SelectData chooses them for the mail). Packages_Count and BeginRequest (the package's number)
        /// tell the transfer page how far it is; an uploaded package is no longer pending.
        /// </summary>
        public void UploadRequest()
        {
            global::TORBENIX.Support.SupportRequest.SupportInfo info = SupportForm.SupportInfo;
            SupportHelper helper = new SupportHelper(info);
            if (!SupportHelper.HasPendingRequest)
            {
                info.CustomerName = SenderName;
                info.CustomerAddress = Street;
                info.CustomerCity = City;
                info.CustomerEmail = SenderEMail;
                helper.CollectSystemInformation();
                // Open adds the screenshot there is: taken now when chosen, else none left from before.
                if (AddScreenshot)
                    helper.CollectScreenshot();
                else
                    File.Delete(SupportHelper.ScreenshotFilePath);
                helper.Open(info);
                if (AddLib)
                    helper.CollectLogfiles();
                if (AddProject && ProjectManager.Current != null)
                    helper.CollectProjectFiles(ProjectManager.Current);
                if (AddFile && File.Exists(AttachmentFile))
                    helper.CollectDeviceFiles(AttachmentFile, 0);
                helper.Close();
            }
            bool uploaded = false;
            helper.Progress += (sender, progress) => { uploaded |= progress == 100; RaiseProgress(progress); };
            _properties["Packages_Count"] = 1;
            _properties["BeginRequest"] = "1";
            bool result = helper.UploadSupportRequest();
            _properties["BeginRequest"] = null;
            if (result && uploaded)
                SupportHelper.RemovePendingRequest();
            TaskResult = result;
        }

        /// <summary>Mails the files SelectData chose after the message.</summary>
        public void SendAttachments()
        {
            Send(GetInfo(DialogCaption), DataMail.Text, DataMail.Attachments);
        }

        /// <summary>Sends a mail from the sender to the support address; false with ErrorMessage set when it fails.</summary>
        private bool Send(string subject, string text, IEnumerable<string> files)
        {
            try
            {
                if (string.IsNullOrEmpty(Host))
                {
                    Host = Setting.GetValue(Setting.Support_Host_PropertyName, "localhost");
                    SmtpConfig.Port = Setting.GetIntValue(Setting.Support_Port_PropertyName, 25);
                }
                using (MailMessage mail = new MailMessage(new MailAddress(SenderEMail, SenderName ?? ""), new MailAddress(SupportMail)) { Subject = subject, Body = text })
                using (SmtpClient client = new SmtpClient(Host, SmtpConfig.Port))
                {
                    // Read now: the files stay free for the next collection (and the log for writing).
                    foreach (string file in files)
                        mail.Attachments.Add(new Attachment(new MemoryStream(File.ReadAllBytes(file)), Path.GetFileName(file)));
                    if (SmtpMode == "1")
                        client.Credentials = new NetworkCredential(Login, Password);
                    client.Send(mail);
                }
                ErrorMessage = null;
                return true;
            }
            catch (Exception e)
            {
                ErrorMessage = ErrorToString(e);
                HS.Services.Log.Error("Support - mail - " + e);
                return false;
            }
        }
    }
}
