using OBTARIX.Gui.Wizzard;
using System.Drawing;
using System.Windows.Forms;
using DVR.Classes;
using VxAPI;
namespace TORBENIX.Support.SupportRequest
{
    public partial class SupportRequestDeviceInfoPage : SupportRequestPage
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SpecificationGroup = new System.Windows.Forms.GroupBox();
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
            this.InfoGroup = new System.Windows.Forms.GroupBox();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.SpecificationGroup.SuspendLayout();
            this.InfoGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // SpecificationGroup
            // 
            this.SpecificationGroup.Controls.Add(this.txtManu);
            this.SpecificationGroup.Controls.Add(this.lblManu);
            this.SpecificationGroup.Controls.Add(this.Cause8CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause7CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause6CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause5CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause4CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause3CheckBox);
            this.SpecificationGroup.Controls.Add(this.label1);
            this.SpecificationGroup.Controls.Add(this.lblInfos);
            this.SpecificationGroup.Controls.Add(this.txtDeviceName);
            this.SpecificationGroup.Controls.Add(this.lblDeviceName);
            this.SpecificationGroup.Controls.Add(this.txtWebsite);
            this.SpecificationGroup.Controls.Add(this.lblWebsite);
            this.SpecificationGroup.Controls.Add(this.txtFirmware);
            this.SpecificationGroup.Controls.Add(this.lblFirmware);
            this.SpecificationGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.SpecificationGroup.Location = new System.Drawing.Point(1, 0);
            this.SpecificationGroup.Name = "SpecificationGroup";
            this.SpecificationGroup.Size = new System.Drawing.Size(498, 144);
            this.SpecificationGroup.TabIndex = 3;
            this.SpecificationGroup.TabStop = false;
            this.SpecificationGroup.Text = "Angaben zum Gerätetyp";
            // 
            // txtManu
            // 
            this.txtManu.Location = new System.Drawing.Point(80, 72);
            this.txtManu.Name = "txtManu";
            this.txtManu.Size = new System.Drawing.Size(408, 20);
            this.txtManu.TabIndex = 31;
            // 
            // lblManu
            // 
            this.lblManu.AutoSize = true;
            this.lblManu.Location = new System.Drawing.Point(8, 75);
            this.lblManu.Name = "lblManu";
            this.lblManu.Size = new System.Drawing.Size(61, 13);
            this.lblManu.TabIndex = 30;
            this.lblManu.Text = "Hersteller*:";
            // 
            // Cause8CheckBox
            // 
            this.Cause8CheckBox.Location = new System.Drawing.Point(80, 120);
            this.Cause8CheckBox.Name = "Cause8CheckBox";
            this.Cause8CheckBox.Size = new System.Drawing.Size(219, 16);
            this.Cause8CheckBox.TabIndex = 29;
            this.Cause8CheckBox.Text = "Gerät ist wiederholt neu gestartet";
            // 
            // Cause7CheckBox
            // 
            this.Cause7CheckBox.Location = new System.Drawing.Point(80, 104);
            this.Cause7CheckBox.Name = "Cause7CheckBox";
            this.Cause7CheckBox.Size = new System.Drawing.Size(219, 16);
            this.Cause7CheckBox.TabIndex = 28;
            this.Cause7CheckBox.Text = "Fehler bei Export (HTML, CVS, ...)";
            // 
            // Cause6CheckBox
            // 
            this.Cause6CheckBox.Location = new System.Drawing.Point(80, 88);
            this.Cause6CheckBox.Name = "Cause6CheckBox";
            this.Cause6CheckBox.Size = new System.Drawing.Size(219, 16);
            this.Cause6CheckBox.TabIndex = 27;
            this.Cause6CheckBox.Text = "Fehler bei Druckausgabe";
            // 
            // Cause5CheckBox
            // 
            this.Cause5CheckBox.Location = new System.Drawing.Point(320, 104);
            this.Cause5CheckBox.Name = "Cause5CheckBox";
            this.Cause5CheckBox.Size = new System.Drawing.Size(168, 16);
            this.Cause5CheckBox.TabIndex = 26;
            this.Cause5CheckBox.Text = "Erschütterung zuverlässig";
            // 
            // Cause4CheckBox
            // 
            this.Cause4CheckBox.Location = new System.Drawing.Point(320, 120);
            this.Cause4CheckBox.Name = "Cause4CheckBox";
            this.Cause4CheckBox.Size = new System.Drawing.Size(168, 16);
            this.Cause4CheckBox.TabIndex = 25;
            this.Cause4CheckBox.Text = "Sampling";
            // 
            // Cause3CheckBox
            // 
            this.Cause3CheckBox.Location = new System.Drawing.Point(320, 88);
            this.Cause3CheckBox.Name = "Cause3CheckBox";
            this.Cause3CheckBox.Size = new System.Drawing.Size(160, 16);
            this.Cause3CheckBox.TabIndex = 24;
            this.Cause3CheckBox.Text = "Kollision";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 120);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 16);
            this.label1.TabIndex = 23;
            this.label1.Text = "Ursachen:";
            // 
            // lblInfos
            // 
            this.lblInfos.AutoSize = true;
            this.lblInfos.Location = new System.Drawing.Point(9, 12);
            this.lblInfos.Name = "lblInfos";
            this.lblInfos.Size = new System.Drawing.Size(148, 13);
            this.lblInfos.TabIndex = 22;
            this.lblInfos.Text = "HDD%, play% über Gerätemenü";
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.Location = new System.Drawing.Point(80, 48);
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.ReadOnly = true;
            this.txtDeviceName.Size = new System.Drawing.Size(408, 20);
            this.txtDeviceName.TabIndex = 21;
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.AutoSize = true;
            this.lblDeviceName.Location = new System.Drawing.Point(8, 51);
            this.lblDeviceName.Name = "lblDeviceName";
            this.lblDeviceName.Size = new System.Drawing.Size(59, 13);
            this.lblDeviceName.TabIndex = 20;
            this.lblDeviceName.Text = "Gerätname:";
            // 
            // txtWebsite
            // 
            this.txtWebsite.Location = new System.Drawing.Point(80, 96);
            this.txtWebsite.Name = "txtWebsite";
            this.txtWebsite.Size = new System.Drawing.Size(408, 20);
            this.txtWebsite.TabIndex = 19;
            this.txtWebsite.Visible = false;
            // 
            // lblWebsite
            // 
            this.lblWebsite.AutoSize = true;
            this.lblWebsite.Location = new System.Drawing.Point(8, 99);
            this.lblWebsite.Name = "lblWebsite";
            this.lblWebsite.Size = new System.Drawing.Size(49, 13);
            this.lblWebsite.TabIndex = 18;
            this.lblWebsite.Text = "Webseite:";
            this.lblWebsite.Visible = false;
            // 
            // txtFirmware
            // 
            this.txtFirmware.Location = new System.Drawing.Point(312, 120);
            this.txtFirmware.Name = "txtFirmware";
            this.txtFirmware.Size = new System.Drawing.Size(176, 20);
            this.txtFirmware.TabIndex = 17;
            this.txtFirmware.Visible = false;
            // 
            // lblFirmware
            // 
            this.lblFirmware.AutoSize = true;
            this.lblFirmware.Location = new System.Drawing.Point(240, 123);
            this.lblFirmware.Name = "lblFirmware";
            this.lblFirmware.Size = new System.Drawing.Size(65, 13);
            this.lblFirmware.TabIndex = 16;
            this.lblFirmware.Text = "Firmwaver.:";
            this.lblFirmware.Visible = false;
            // 
            // InfoGroup
            // 
            this.InfoGroup.Controls.Add(this.txtInfo);
            this.InfoGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.InfoGroup.Location = new System.Drawing.Point(1, 144);
            this.InfoGroup.Name = "InfoGroup";
            this.InfoGroup.Size = new System.Drawing.Size(498, 250);
            this.InfoGroup.TabIndex = 4;
            this.InfoGroup.TabStop = false;
            this.InfoGroup.Text = "Zusätzliche Angaben zum Gerätetyp";
            // 
            // txtInfo
            // 
            this.txtInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtInfo.Location = new System.Drawing.Point(3, 16);
            this.txtInfo.Multiline = true;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Size = new System.Drawing.Size(492, 231);
            this.txtInfo.TabIndex = 0;
            // 
            // SupportRequestDeviceInfoPage
            // 
            this.Controls.Add(this.InfoGroup);
            this.Controls.Add(this.SpecificationGroup);
            this.Name = "SupportRequestDeviceInfoPage";
            this.Controls.SetChildIndex(this.SpecificationGroup, 0);
            this.Controls.SetChildIndex(this.InfoGroup, 0);
            this.SpecificationGroup.ResumeLayout(false);
            this.SpecificationGroup.PerformLayout();
            this.InfoGroup.ResumeLayout(false);
            this.InfoGroup.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip FormToolTip;        private System.Windows.Forms.GroupBox SpecificationGroup;
        private System.Windows.Forms.TextBox txtManu;
        private System.Windows.Forms.Label lblManu;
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
        private System.Windows.Forms.GroupBox InfoGroup;
        private System.Windows.Forms.TextBox txtInfo;
    }
}
