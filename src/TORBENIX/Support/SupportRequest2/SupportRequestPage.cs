/*
 * Base page for the support wizard. It gives derived pages access to the support data and helper
 * held by SupportForm, a way to colour fields as erroneous, and shortcuts to the hosting editor
 * form. Nothing is stored in the page itself: every property reads through SupportForm or the
 * parent form at call time.
 */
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


        /// <summary>
        /// Reads and writes SupportForm.SupportInfo directly; the page keeps no copy of its own.
        /// </summary>
        internal SupportInfo SupportInfo {
      [System.Diagnostics.DebuggerStepThrough]
            get { return SupportForm.SupportInfo; }
      [System.Diagnostics.DebuggerStepThrough]
            set { SupportForm.SupportInfo = value; }
        }

        internal SupportHelper SupportHelper {
      [System.Diagnostics.DebuggerStepThrough]
            get { return SupportForm.SupportHelper; }
        }


        /// <summary>
        /// Clearing restores SystemColors.Window, the background the designer gives the text boxes,
        /// rather than the control's previous colour.
        /// </summary>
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

        // The editor (W-GT) pages: the support editor that holds them and its support handler.
        protected TORBENIX.GuiTools.BasicPage Editor => ParentForm as TORBENIX.GuiTools.BasicPage;

        /// <summary>
        /// Editor is null when the parent form is not a BasicPage. Support, LoadSupportInfo and
        /// NextEnabled dereference it without a check, so they need such a host.
        /// </summary>
        protected TORBENIX.Core.Support.SupportHandler Support => Editor.Core.Support;

        /// <summary>Worker step: reads the sender's data kept from the last request.</summary>
        protected void LoadSupportInfo() => Support.LoadSupportInfo();

        protected bool NextEnabled
        {
            get { return Editor.NextEnabled; }
            set { Editor.NextEnabled = value; }
        }

        /// <summary>Clears the box when it holds the given (support) address: the user's own is wanted.</summary>
        protected void CorrectTextBox(TextBox box, string address)
        {
            // Compares the trimmed text without regard to case, so the address surrounded by
            // spaces or written with other capitals is cleared as well; any other text is left as
            // it is.
            if (string.Equals(box.Text.Trim(), address, System.StringComparison.OrdinalIgnoreCase))
                box.Text = "";
        }
    }
}
