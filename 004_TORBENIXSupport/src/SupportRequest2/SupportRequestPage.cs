using System.Drawing;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Wizzard;
using HS.Tools;

namespace TORBENIX.Support.SupportRequest2 {
    public class SupportRequestPage : WizzardBasePage {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip FormToolTip;

        public SupportRequestPage() {
            this.InitializeComponent();
        }


        internal SupportInfo SupportInfo {
      [System.Diagnostics.DebuggerStepThrough]
            get { return ((SupportForm) base.ParentForm).SupportInfo; }
      [System.Diagnostics.DebuggerStepThrough]
            set { ((SupportForm) base.ParentForm).SupportInfo = value; }
        }

        internal SupportHelper SupportHelper {
      [System.Diagnostics.DebuggerStepThrough]
            get { return ((SupportForm) base.ParentForm).SupportHelper; }
        }


        protected void MarkErrorForControl(Control control, bool error) {
            if (error == true) {
                control.BackColor = ErrorColor;
            } else {
                control.BackColor = SystemColors.Window;
            }
        }

            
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
    }
}
