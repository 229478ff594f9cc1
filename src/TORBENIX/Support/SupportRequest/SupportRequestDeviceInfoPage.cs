/*
 * Runs the device-information step of the support wizard and, on Next, the whole collection of the
 * support package. OnEnterPage fills the manufacturer, device name and firmware boxes from the
 * SupportInfo shared through SupportForm. OnNextPage requires a manufacturer, writes the boxes and
 * the checked causes back into that SupportInfo, then drives SupportForm.SupportHelper in a fixed
 * order: Open, system information, screenshot, menu files, logs, project files, config file,
 * request XML, Close and SaveRequest, before closing the wizard. Cancel only logs and closes the
 * form.
 */
using System.Diagnostics;
using OBTARIX.Gui.Wizzard;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DVR.Classes;
using TORBENIX.Support.SupportRequest2;
using VxAPI;
namespace TORBENIX.Support.SupportRequest
{
    public partial class SupportRequestDeviceInfoPage : SupportRequestPage
    {
        public SupportRequestDeviceInfoPage()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        public override string TitleToken
        {
            get { return Base.Lang.InsertReplacers("device_information_title"); }
        }

        public override string InfoToken
        {
            get { return Base.Lang.InsertReplacers("device_information_info"); }
        }



        #region OnEnterPage
        /// <summary>
        /// Runs each time the page is shown, so the three boxes are refilled from SupportInfo on
        /// every entry.
        /// </summary>
        public override void OnEnterPage()
        {
            var collection = new ControlCollection(this);
            collection.Copy(this.CaptionPanel);
            collection.Copy(this.SpecificationGroup);
            collection.Copy(this.InfoGroup);
            SkinHandler.ApplySkin(collection);

            #region load via GeraetFind
            // If InfoDevice or one of its three values is null, the exception is logged with its
            // stack trace, the boxes filled before it keep their text, and the page still opens.
            try
            {
                txtManu.Text = SupportRequest2.SupportForm.SupportInfo.InfoDevice.Manufacturer.ToString();
                txtDeviceName.Text = SupportRequest2.SupportForm.SupportInfo.InfoDevice.DeviceName.ToString();
                this.txtFirmware.Text = SupportRequest2.SupportForm.SupportInfo.InfoDevice.Firmware.ToString();
            }
            catch (Exception e1)
            {
                Base.Log.Debug("support error: " + e1.StackTrace, NamedLog.DebugInfo.Support);
            }
            #endregion

        }
        #endregion

        public override bool OnNextPage()
        {
            // Invalid input leaves the page open: nothing is collected, focus moves to Next and
            // false is returned.
            if (ValidateInput())
            {
                // CollectInput runs first so the SupportInfo handed to Open already has
                // VerifiedByCustomer set, which makes CollectSystemInformation describe the device
                // with the customer's values.
                CollectInput();
                // The package is created here and closed after the last step, or it cannot be read.
                SupportRequest2.SupportForm.SupportHelper.Open(SupportRequest2.SupportForm.SupportInfo);

                // Each step sets its option index, 0 to 5 in turn, before the work it stands for.
                // The seven one-second sleeps here, plus the 300 ms pauses in the screenshot, log
                // and support-info collectors, block the UI thread for at least 7.9 seconds in
                // all.
                SetCurrentOption(0);
                SetNextButtonText(Base.Lang["Not_used"]);
                SetCancelButtonText(Base.Lang["Not_used"]);
                Thread.Sleep(1000);

                NamedLog.WriteToDebugLog("Collecting system info");
                SupportRequest2.SupportForm.SupportHelper.CollectSystemInformation();

                SetCurrentOption(1);
                SetNextButtonText(Base.Lang["Not_used"]);
                SetCancelButtonText(Base.Lang["Not_used"]);
                Thread.Sleep(1000);

                NamedLog.WriteToDebugLog("Taking a screenshot");
                SupportRequest2.SupportForm.SupportHelper.CollectScreenshot();

                SetCurrentOption(2);
                SetNextButtonText(Base.Lang["Not_used"]);
                SetCancelButtonText(Base.Lang["Not_used"]);
                Thread.Sleep(1000);

                NamedLog.WriteToDebugLog("Collecting menu config files");

                // Menus and project files are there only while a saved project is open.
                bool projectSaved = Base.Project != null && System.IO.File.Exists(Base.Project.File.FullName);
                // projectSaved is worked out once, so menus and project files are either both
                // collected or both skipped.
                if (projectSaved)
                SupportRequest2.SupportForm.SupportHelper.CollectMenufiles(Base.Project);
                Thread.Sleep(1000);

                SetCurrentOption(3);
                SetNextButtonText(Base.Lang["Not_used"]);
                SetCancelButtonText(Base.Lang["Not_used"]);

                NamedLog.WriteToDebugLog("Collecting log files");
                SupportRequest2.SupportForm.SupportHelper.CollectLogfiles();
                Thread.Sleep(1000);

                SetCurrentOption(4);
                SetNextButtonText(Base.Lang["Not_used"]);
                SetCancelButtonText(Base.Lang["Not_used"]);

                NamedLog.WriteToDebugLog("Collecting project files");
                if (projectSaved)
                SupportRequest2.SupportForm.SupportHelper.CollectProjectFiles(Base.Project);


                SetCurrentOption(5);
                SetNextButtonText(Base.Lang["Not_used"]);
                SetCancelButtonText(Base.Lang["Not_used"]);


                Thread.Sleep(1000);
                NamedLog.WriteToDebugLog("Collecting config file");
                SupportRequest2.SupportForm.SupportHelper.CollectConfigFile();


                Thread.Sleep(1000);
                NamedLog.WriteToDebugLog("Collecting support info");
                SupportRequest2.SupportForm.SupportHelper.CollectSupportInfo();
                // Every entry is added before this Close; SaveRequest then works on the finished
                // package.
                SupportRequest2.SupportForm.SupportHelper.Close();
                SupportRequest2.SupportForm.SupportHelper.SaveRequest();

                // Closing the parent form ends the wizard; true is returned only on this path.
                this.ParentForm.Close();

                return true;
            }
            else
                this.NextButton.Focus();
            return false;
        }

        public override bool OnCancelPage()
        {
            // Logs the cancellation with the current long date and time; nothing is collected or
            // removed here.
            Base.Log.Debug("User {0};{1} canceled request on {2}", NamedLog.DebugInfo.Support, SupportFormMsg.SupportInfo.UserID,Base.CurrentUser, DateTime.Now.ToLongDateString() + " um " + DateTime.Now.ToLongTimeString());
            this.ParentForm.Close();
            return true;
        }

        #region Eingabe prüfen
        /// <summary>
        /// Only the manufacturer is required; an empty box shows a warning, turns pink and blocks
        /// Next. Whitespace-only text passes, as IsNullOrEmpty counts it as filled.
        /// </summary>
        private bool ValidateInput()
        {
            if (!string.IsNullOrEmpty(this.txtManu.Text))
            {
                return true;
            }
            SupportRequest2.SupportForm.ShowWarningMsgBox("Bitte geben Sie den Hersteller des Gerätes an!");
            txtManu.BackColor = Color.LightPink;
            return false;
        }
        #endregion

        /// <summary>
        /// The device name box fills Model, not DeviceName, and the free text goes into
        /// AdditionalDeviceInfo; CollectSystemInformation later writes these values into the
        /// sysinfo entry.
        /// </summary>
        private void CollectInput() {
            SupportRequest2.SupportForm.SupportInfo.InfoDevice.Manufacturer = this.txtManu.Text;
            SupportRequest2.SupportForm.SupportInfo.InfoDevice.Model = this.txtDeviceName.Text;
            SupportRequest2.SupportForm.SupportInfo.InfoDevice.Firmware = this.txtFirmware.Text;
            SupportRequest2.SupportForm.SupportInfo.InfoDevice.AdditionalDeviceInfo = this.txtInfo.Text;
            // The system information then describes the device as the customer gave it.
            SupportRequest2.SupportForm.SupportInfo.VerifiedByCustomer = true;

            // Causes are joined in the fixed order 3 to 8, each prefixed with a comma, so the
            // result starts with one: with Cause3CheckBox and Cause6CheckBox checked it is
            // ",Kollision,Fehler bei Druckausgabe"; with none checked it stays empty.
            string cause = "";
            if (Cause3CheckBox.Checked)
            {
                cause += "," + Cause3CheckBox.Text;
            }
            if (Cause4CheckBox.Checked)
            {
                cause += "," + Cause4CheckBox.Text;
            }
            if (Cause5CheckBox.Checked)
            {
                cause += "," + Cause5CheckBox.Text;
            }
            if (Cause6CheckBox.Checked)
            {
                cause += "," + Cause6CheckBox.Text;
            }
            if (Cause7CheckBox.Checked)
            {
                cause += "," + Cause7CheckBox.Text;
            }
            if (Cause8CheckBox.Checked)
            {
                cause += "," + Cause8CheckBox.Text;
            }
            SupportRequest2.SupportForm.SupportInfo.ErrorCause = cause;
        }
    }
}
