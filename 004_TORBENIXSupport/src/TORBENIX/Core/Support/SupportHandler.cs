using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DVR.Basics;
using HS.Services;
using TORBENIX.GuiTools;

namespace TORBENIX.Core.Support
{
    /// <summary>
    /// The support of the editor: the sender's data and the support addresses, the collected system
    /// information and screenshot, texts by key, and the mail and upload of the request (the sending
    /// itself, SendMail, MailSender, UploadRequest and SendAttachments, is P10's).
    /// </summary>
    public class SupportHandler
    {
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
        public string Name { get; set; }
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
            Name = attributes["Sender.Name"] ?? Name;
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
                File.WriteAllLines(info.File, new[]
                {
                    "OS: " + Environment.OSVersion.VersionString,
                    "CLR: " + Environment.Version,
                    "64 bit: " + Environment.Is64BitOperatingSystem,
                    "Processors: " + Environment.ProcessorCount,
                    "Machine: " + Environment.MachineName,
                    "Program: " + global::TORBENIX.Support.Application.Name + " " + global::TORBENIX.Support.Application.ProductVersion,
                    "Screen: " + Screen.PrimaryScreen.Bounds.Size,
                    "Devices: " + string.Join(", ", Base.Config.ConnectedDevices)
                });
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
                if (item is SysInfo && File.Exists(((SysInfo)item).File))
                    DataMail.Attachments.Add(((SysInfo)item).File);
            if (AddScreenshot && File.Exists(ScreenshotFile.Path))
                DataMail.Attachments.Add(ScreenshotFile.Path);
        }

        internal void RaiseProgress(int progress)
        {
            OnProgress?.Invoke(this, progress);
        }

        /// <summary>Sends the support mail (P10): until then nothing is sent.</summary>
        public bool SendMail()
        {
            TaskResult = false;
            return false;
        }

        /// <summary>Sends the message mail with the device info (P10): until then nothing is sent.</summary>
        public bool MailSender(Form owner, string deviceInfo, out string attributes, out string error)
        {
            attributes = null;
            error = ErrorMessage = "not sent";
            return false;
        }

        /// <summary>Uploads the support package (P10): until then nothing is uploaded.</summary>
        public void UploadRequest()
        {
            TaskResult = false;
        }

        /// <summary>Sends the attachments after the message (P10): until then nothing is sent.</summary>
        public void SendAttachments()
        {
        }
    }
}
