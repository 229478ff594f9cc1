using System.Drawing;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Wizzard;
using HS.Tools;

namespace TORBENIX.Support.SupportRequest {
    public class SupportRequestPage : WizzardBasePage {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip FormToolTip;
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestPage));
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            // 
            // SupportRequestPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Name = "SupportRequestPage";

        }

        public SupportRequestPage() {
            this.InitializeComponent();
        }


        internal SupportInfo SupportInfo {
      [System.Diagnostics.DebuggerStepThrough]
            get { return ParentForm is SupportMsg ? SupportMsg.SupportInfo : SupportForm.SupportInfo; }
      [System.Diagnostics.DebuggerStepThrough]
            set { SupportForm.SupportInfo = value; }
        }

        internal SupportHelper SupportHelper {
      [System.Diagnostics.DebuggerStepThrough]
            get { return ParentForm is SupportMsg ? SupportMsg.SupportHelper : SupportForm.SupportHelper; }
        }


        protected void MarkErrorForControl(Control control, bool error) {
            if (error == true) {
                control.BackColor = ErrorColor;
            } else {
                control.BackColor = SystemColors.Window;
            }
        }

        // The editor (W-GT) pages: the support editor that holds them and its support handler.
        protected TORBENIX.GuiTools.BasicPage Editor => ParentForm as TORBENIX.GuiTools.BasicPage;

        protected TORBENIX.Core.Support.SupportHandler Support => Editor.Core.Support;

        /// <summary>Worker step: reads the sender's data kept from the last request.</summary>
        protected void LoadSupportInfo() => Support.LoadSupportInfo();

        /// <summary>Notes the error in the editor's error list and shows it.</summary>
        protected void OnError(System.Exception e) => OnError(new TORBENIX.Core.Services.Signal(e.Message));

        protected void OnError(TORBENIX.Core.Services.Signal signal)
        {
            Editor.ErrorInfo["Error"] = signal.Message;
            FormMessage(signal.Message);
        }

        protected void FormMessage(string text) => TORBENIX.GuiTools.MessageForm.Show(Editor, text, TORBENIX.Support.Application.Name, TORBENIX.GuiTools.VRIcons.Info);

        /// <summary>The request's data as the mail text takes it (a copy of SupportInfo).</summary>
        protected object DetachSupportProperties => SupportInfo;

        /// <summary>One "name: value" line for each public property of the object.</summary>
        protected static string GetCompleteStringProperties(object properties)
        {
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (System.Reflection.PropertyInfo property in properties.GetType().GetProperties())
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                    text.Append(property.Name).Append(": ").Append(property.GetValue(properties, null)).Append('\n');
            return text.ToString();
        }

        protected void SendAttachments() => Support.SendAttachments();

        /// <summary>After the sent message: OK moves on.</summary>
        protected void DialogResult_Ok_PostEvent(DialogResult result) => Editor.NextPage();

        /// <summary>After the failed message: the editor stays for another try.</summary>
        protected void DialogResult_No_PostEvent(DialogResult result) => Editor.PreviousEnabled = true;

        // The DVR pages: the wizard that holds them and the open project.
        protected WizzardForm Wizard => ParentForm as WizzardForm;

        protected TORBENIX.Core.Projects.ProjectInfo Project => TORBENIX.Projects.ProjectManager.Current == null ? null : TORBENIX.Core.Projects.ProjectInfo.FromProject(TORBENIX.Projects.ProjectManager.Current);
    }
}
