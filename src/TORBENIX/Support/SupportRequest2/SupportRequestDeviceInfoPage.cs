/*
 * Wizard page that collects the device's manufacturer, name, website and firmware, plus one cause
 * out of six numbered 3 to 8, and keeps them in SupportInfo. OnEnterPage copies
 * SupportInfo.InfoDevice and SupportInfo.SelectedCauses into the controls. OnNextPage writes them
 * back through CollectInput, and ValidateInput then decides whether the wizard may move on. The
 * CheckedChanged handlers make the six cause checkboxes act like radio buttons, using each box's
 * Tag as a guard while they change the other boxes. Position, size and text of the designer
 * controls come from the class's resource file.
 */
using System;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Wizzard;
using HS.Tools;

namespace TORBENIX.Support.SupportRequest2 {
    
    public class SupportRequestDeviceInfoPage : SupportRequestPage {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Owned by components, so it is disposed along with it in Dispose.
        /// </summary>
        private System.Windows.Forms.ToolTip FormToolTip;
        private System.Windows.Forms.TextBox txtManu;
        private System.Windows.Forms.Label lblManu;
        /// <summary>
        /// Cause3CheckBox to Cause8CheckBox stand for keys 3 to 8 of SupportInfo.SelectedCauses;
        /// OnEnterPage and CollectInput use the same number for each box.
        /// </summary>
        private System.Windows.Forms.CheckBox Cause8CheckBox;
        private System.Windows.Forms.CheckBox Cause7CheckBox;
        private System.Windows.Forms.CheckBox Cause6CheckBox;
        private System.Windows.Forms.CheckBox Cause5CheckBox;
        private System.Windows.Forms.CheckBox Cause4CheckBox;
        private System.Windows.Forms.CheckBox Cause3CheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblInfos;
        private System.Windows.Forms.TextBox txtDeviceName;
        private System.Windows.Forms.Label lblDeviceName;
        private System.Windows.Forms.TextBox txtWebsite;
        private System.Windows.Forms.Label lblWebsite;
        private System.Windows.Forms.TextBox txtFirmware;
        private System.Windows.Forms.Label lblFirmware;
        private System.Windows.Forms.PictureBox ImageLeft;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel1;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Managed members are released only on an explicit dispose; components holds the tool
            // tip.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies position, size and text to each from resources by its
        /// name. It wires the cause handlers and Load, and puts the six cause boxes and label1 into
        /// panel1. Cause3 to Cause6 share Cause3CheckBox_CheckedChanged, while 7 and 8 each have
        /// their own handler with the same steps.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestDeviceInfoPage));
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.txtManu = new System.Windows.Forms.TextBox();
            this.lblManu = new System.Windows.Forms.Label();
            this.Cause8CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause7CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause6CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause5CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause4CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause3CheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblInfos = new System.Windows.Forms.Label();
            this.txtDeviceName = new System.Windows.Forms.TextBox();
            this.lblDeviceName = new System.Windows.Forms.Label();
            this.txtWebsite = new System.Windows.Forms.TextBox();
            this.lblWebsite = new System.Windows.Forms.Label();
            this.txtFirmware = new System.Windows.Forms.TextBox();
            this.lblFirmware = new System.Windows.Forms.Label();
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // FormToolTip
            // 
            this.FormToolTip.ToolTipTitle = "Guide";
            // 
            // txtManu
            // 
            this.txtManu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtManu.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtManu, "txtManu");
            this.txtManu.Name = "txtManu";
            // 
            // lblManu
            // 
            this.lblManu.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lblManu, "lblManu");
            this.lblManu.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblManu.Name = "lblManu";
            // 
            // Cause8CheckBox
            // 
            resources.ApplyResources(this.Cause8CheckBox, "Cause8CheckBox");
            this.Cause8CheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.Cause8CheckBox.Name = "Cause8CheckBox";
            this.Cause8CheckBox.UseVisualStyleBackColor = false;
            this.Cause8CheckBox.CheckedChanged += new System.EventHandler(this.Cause8CheckBox_CheckedChanged);
            // 
            // Cause7CheckBox
            // 
            resources.ApplyResources(this.Cause7CheckBox, "Cause7CheckBox");
            this.Cause7CheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.Cause7CheckBox.Name = "Cause7CheckBox";
            this.Cause7CheckBox.UseVisualStyleBackColor = false;
            this.Cause7CheckBox.CheckedChanged += new System.EventHandler(this.Cause7CheckBox_CheckedChanged);
            // 
            // Cause6CheckBox
            // 
            resources.ApplyResources(this.Cause6CheckBox, "Cause6CheckBox");
            this.Cause6CheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.Cause6CheckBox.Name = "Cause6CheckBox";
            this.Cause6CheckBox.UseVisualStyleBackColor = false;
            this.Cause6CheckBox.CheckedChanged += new System.EventHandler(this.Cause3CheckBox_CheckedChanged);
            // 
            // Cause5CheckBox
            // 
            resources.ApplyResources(this.Cause5CheckBox, "Cause5CheckBox");
            this.Cause5CheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.Cause5CheckBox.Name = "Cause5CheckBox";
            this.Cause5CheckBox.UseVisualStyleBackColor = false;
            this.Cause5CheckBox.CheckedChanged += new System.EventHandler(this.Cause3CheckBox_CheckedChanged);
            // 
            // Cause4CheckBox
            // 
            resources.ApplyResources(this.Cause4CheckBox, "Cause4CheckBox");
            this.Cause4CheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.Cause4CheckBox.Name = "Cause4CheckBox";
            this.Cause4CheckBox.UseVisualStyleBackColor = false;
            this.Cause4CheckBox.CheckedChanged += new System.EventHandler(this.Cause3CheckBox_CheckedChanged);
            // 
            // Cause3CheckBox
            // 
            resources.ApplyResources(this.Cause3CheckBox, "Cause3CheckBox");
            this.Cause3CheckBox.BackColor = System.Drawing.SystemColors.Window;
            this.Cause3CheckBox.Name = "Cause3CheckBox";
            this.Cause3CheckBox.UseVisualStyleBackColor = false;
            this.Cause3CheckBox.CheckedChanged += new System.EventHandler(this.Cause3CheckBox_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Window;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Name = "label1";
            // 
            // lblInfos
            // 
            this.lblInfos.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lblInfos, "lblInfos");
            this.lblInfos.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblInfos.Name = "lblInfos";
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDeviceName.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtDeviceName, "txtDeviceName");
            this.txtDeviceName.Name = "txtDeviceName";
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lblDeviceName, "lblDeviceName");
            this.lblDeviceName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblDeviceName.Name = "lblDeviceName";
            // 
            // txtWebsite
            // 
            this.txtWebsite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWebsite.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtWebsite, "txtWebsite");
            this.txtWebsite.Name = "txtWebsite";
            // 
            // lblWebsite
            // 
            this.lblWebsite.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lblWebsite, "lblWebsite");
            this.lblWebsite.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblWebsite.Name = "lblWebsite";
            // 
            // txtFirmware
            // 
            this.txtFirmware.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFirmware.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.txtFirmware, "txtFirmware");
            this.txtFirmware.Name = "txtFirmware";
            // 
            // lblFirmware
            // 
            this.lblFirmware.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.lblFirmware, "lblFirmware");
            this.lblFirmware.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblFirmware.Name = "lblFirmware";
            // 
            // ImageLeft
            // 
            this.ImageLeft.Image = global::TORBENIX.TORBENIXResources.ImageManager.GetImage("Gui/Dialogs.WizzardWatermark");
            resources.ApplyResources(this.ImageLeft, "ImageLeft");
            this.ImageLeft.Name = "ImageLeft";
            this.ImageLeft.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Window;
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.SystemColors.Window;
            this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label3.Name = "label3";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.Cause3CheckBox);
            this.panel1.Controls.Add(this.Cause4CheckBox);
            this.panel1.Controls.Add(this.Cause5CheckBox);
            this.panel1.Controls.Add(this.Cause6CheckBox);
            this.panel1.Controls.Add(this.Cause7CheckBox);
            this.panel1.Controls.Add(this.Cause8CheckBox);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // SupportRequestDeviceInfoPage
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.lblFirmware);
            this.Controls.Add(this.txtFirmware);
            this.Controls.Add(this.lblWebsite);
            this.Controls.Add(this.txtWebsite);
            this.Controls.Add(this.lblDeviceName);
            this.Controls.Add(this.txtDeviceName);
            this.Controls.Add(this.lblInfos);
            this.Controls.Add(this.lblManu);
            this.Controls.Add(this.txtManu);
            resources.ApplyResources(this, "$this");
            this.Name = "SupportRequestDeviceInfoPage";
            this.Load += new System.EventHandler(this.SupportRequestDeviceInfoPage_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public SupportRequestDeviceInfoPage() {
            this.InitializeComponent();
        }


        /// <summary>
        /// Both tokens are looked up by key in ApplicationTextManager each time the property is
        /// read.
        /// </summary>
        public override string TitleToken {
            get { return ApplicationTextManager.GetString("V.Support.Request.DeviceInfo.Title"); }
        }

        public override string InfoToken {
            get { return ApplicationTextManager.GetString("V.Support.Request.DeviceInfo.Info"); }
        }

        /// <summary>
        /// Restores earlier answers when the page is shown. Each cause assignment fires the cause
        /// handlers, so if SelectedCauses held several keys, only the last one set stays checked:
        /// with keys 4 and 7, box 4 is checked first, then checking box 7 clears it, leaving only
        /// 7.
        /// </summary>
        public override void OnEnterPage() {
            this.txtManu.Text = this.SupportInfo.InfoDevice.Manufacturer;
            this.txtWebsite.Text = this.SupportInfo.InfoDevice.Website;
            this.txtDeviceName.Text = this.SupportInfo.InfoDevice.DeviceName;
            this.txtFirmware.Text = this.SupportInfo.InfoDevice.Firmware;

            Cause3CheckBox.Checked = SupportInfo.SelectedCauses.ContainsKey(3);
            Cause4CheckBox.Checked = SupportInfo.SelectedCauses.ContainsKey(4);
            Cause5CheckBox.Checked = SupportInfo.SelectedCauses.ContainsKey(5);
            Cause6CheckBox.Checked = SupportInfo.SelectedCauses.ContainsKey(6);
            Cause7CheckBox.Checked = SupportInfo.SelectedCauses.ContainsKey(7);
            Cause8CheckBox.Checked = SupportInfo.SelectedCauses.ContainsKey(8);
        }

        /// <summary>
        /// Input is copied into SupportInfo before the check, so typed values are kept even when
        /// the page refuses to move on; returning false keeps the wizard on this page.
        /// </summary>
        public override bool OnNextPage() {
            this.CollectInput();

            if (this.ValidateInput() == false) {
                // The title is localized by key, with a German fallback text; the base class shows
                // it.
                base.ShowError(ApplicationTextManager.GetString("V.Support.Request.Page.DeviceInfo.Error.MissingData.Title", "Fehlende Angaben", HS.Gui.Dialog.Language.Deutsch));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Asks for confirmation; only a Yes answer lets the wizard cancel, and any other answer
        /// keeps the page open.
        /// </summary>
        public override bool OnCancelPage() {
            string message = ApplicationTextManager.GetString("V.Support.Request.DeviceInfo.Exit.Message");
            string title = ApplicationTextManager.GetString("V.Support.Request.DeviceInfo.Exit.Title");

            if (System.Windows.Forms.MessageBox.Show(message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                return true;
            }
            return false;
        }

        
        /// <summary>
        /// Checks manufacturer, device name, website and firmware in this order and stops at the
        /// first empty one, marking it as an error and clearing the mark on the fields already
        /// passed. Fields after it keep whatever mark they had. Only Length is tested, so a text
        /// made of spaces passes.
        /// </summary>
        private bool ValidateInput() {
            if (this.txtManu.Text.Length == 0) {
                this.MarkErrorForControl(this.txtManu, true);
                return false;
            }
            else {
                this.MarkErrorForControl(this.txtManu, false);
            }
            if (this.txtDeviceName.Text.Length == 0) {
                this.MarkErrorForControl(this.txtDeviceName, true);
                return false;
            }
            else {
                this.MarkErrorForControl(this.txtDeviceName, false);
            }
            if (this.txtWebsite.Text.Length == 0) {
                this.MarkErrorForControl(this.txtWebsite, true);
                return false;
            }
            else {
                this.MarkErrorForControl(this.txtWebsite, false);
            }
            if (this.txtFirmware.Text.Length == 0) {
                this.MarkErrorForControl(this.txtFirmware, true);
                return false;
            }
            else {
                this.MarkErrorForControl(this.txtFirmware, false);
            }
            // Having no cause checked fails without marking any control, so nothing on the page is
            // highlighted for this case.
            if ((Cause3CheckBox.Checked == false) &&
                (Cause4CheckBox.Checked == false) &&
                (Cause5CheckBox.Checked == false) &&
                (Cause6CheckBox.Checked == false) &&
                (Cause7CheckBox.Checked == false) &&
                (Cause8CheckBox.Checked == false)) 
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// SelectedCauses is cleared first, so unchecked boxes drop out and Add never meets an
        /// existing key. Each checked box adds its number with an empty value, since the page only
        /// ever tests the keys.
        /// </summary>
        private void CollectInput() {
            this.SupportInfo.InfoDevice.Manufacturer = this.txtManu.Text;
            this.SupportInfo.InfoDevice.Firmware = this.txtFirmware.Text;
            this.SupportInfo.InfoDevice.Website = this.txtWebsite.Text;
            this.SupportInfo.InfoDevice.DeviceName = this.txtDeviceName.Text;

            this.SupportInfo.SelectedCauses.Clear();
            if (Cause3CheckBox.Checked == true) { SupportInfo.SelectedCauses.Add(3, string.Empty); }
            if (Cause4CheckBox.Checked == true) { SupportInfo.SelectedCauses.Add(4, string.Empty); }
            if (Cause5CheckBox.Checked == true) { SupportInfo.SelectedCauses.Add(5, string.Empty); }
            if (Cause6CheckBox.Checked == true) { SupportInfo.SelectedCauses.Add(6, string.Empty); }
            if (Cause7CheckBox.Checked == true) { SupportInfo.SelectedCauses.Add(7, string.Empty); }
            if (Cause8CheckBox.Checked == true) { SupportInfo.SelectedCauses.Add(8, string.Empty); }
        }

        /// <summary>
        /// Puts the caret in the first field that ValidateInput checks.
        /// </summary>
        private void SupportRequestDeviceInfoPage_Load(object sender, EventArgs e) {
            txtManu.Focus();
        }


        /// <summary>
        /// Makes the checked box the only checked cause. The sender's Tag is set to true while the
        /// other boxes are cleared and the sender itself is reset, so events raised on the sender
        /// during that time return at once. Clearing the other boxes raises their handlers with
        /// Checked false, and those handlers do nothing. Unchecking a box leaves the others as they
        /// are.
        /// </summary>
        private void Cause8CheckBox_CheckedChanged(object sender, EventArgs e) {
            // A Tag that is not a bool, such as the initial null, counts as not busy.
            if ((((CheckBox)sender).Tag is bool) && (bool)((CheckBox)sender).Tag == true) return;
            
            if (((CheckBox)sender).Checked == true) {
                ((CheckBox)sender).Tag = true;
                // All further checkboxes expect 1 is disabled
                Cause3CheckBox.Checked = false;
                Cause4CheckBox.Checked = false;
                Cause5CheckBox.Checked = false;
                Cause6CheckBox.Checked = false;
                Cause7CheckBox.Checked = false;
                Cause8CheckBox.Checked = false;
                ((CheckBox)sender).Checked = true;
                ((CheckBox)sender).Tag = false;
            }
            else {
            }
        }

        /// <summary>
        /// Same steps as Cause8CheckBox_CheckedChanged, here for Cause7CheckBox.
        /// </summary>
        private void Cause7CheckBox_CheckedChanged(object sender, EventArgs e) {
            if ((((CheckBox) sender).Tag is bool) && (bool) ((CheckBox) sender).Tag == true) return;

            if (((CheckBox) sender).Checked == true) {
                ((CheckBox) sender).Tag = true;
                // All further checkboxes expect 1 is disabled
                Cause3CheckBox.Checked = false;
                Cause4CheckBox.Checked = false;
                Cause5CheckBox.Checked = false;
                Cause6CheckBox.Checked = false;
                Cause7CheckBox.Checked = false;
                Cause8CheckBox.Checked = false;
                ((CheckBox) sender).Checked = true;
                ((CheckBox) sender).Tag = false;
            }
            else {
            }
        }
        
        /// <summary>
        /// Shared by Cause3 to Cause6. It works on the sender, so each of those boxes clears the
        /// rest in the same way.
        /// </summary>
        private void Cause3CheckBox_CheckedChanged(object sender, EventArgs e) {
            if ((((CheckBox) sender).Tag is bool) && (bool) ((CheckBox) sender).Tag == true) return;

            // A box becoming unchecked changes nothing else, so all six can end up clear;
            // ValidateInput then refuses the page.
            if (((CheckBox) sender).Checked == true) {
                ((CheckBox) sender).Tag = true;
                // All further checkboxes expect 1 is disabled
                Cause3CheckBox.Checked = false;

                Cause4CheckBox.Checked = false;
                Cause4CheckBox.Checked = false;
                Cause5CheckBox.Checked = false;
                Cause5CheckBox.Checked = false;
                Cause6CheckBox.Checked = false;
                Cause6CheckBox.Checked = false;
                Cause7CheckBox.Checked = false;
                Cause7CheckBox.Checked = false;
                Cause8CheckBox.Checked = false;
                Cause8CheckBox.Checked = false;

                ((CheckBox) sender).Checked = true;
                ((CheckBox) sender).Tag = false;
            }
            else {
            }
        }
    }
}
