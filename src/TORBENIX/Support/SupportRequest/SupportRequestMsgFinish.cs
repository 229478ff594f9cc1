/*
 * A wizard page for a support request: it supplies localized title and info text, relabels the
 * host wizard's cancel button when entered, and shows an information box before cancelling.
 */
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Wizzard;
using HS.Tools;

namespace TORBENIX.Support.SupportRequest {
    public class SupportRequestMsgFinish : SupportRequestPage {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox ImageLeft;
        private System.Windows.Forms.ToolTip PageToolTip;
        private System.Windows.Forms.Label label1;

        public SupportRequestMsgFinish() {
            this.InitializeComponent();
        }

        
        public override string TitleToken {
            get {
                return ApplicationTextManager.GetString("V.Support.Request.Page.ResultOK.Title");
            }
        }

        public override string InfoToken {
            get {
                return ApplicationTextManager.GetString("V.Support.Request.Page.ResultOK.Info");
            }
        }

        
        /// <summary>
        /// Casts ParentForm to WizzardForm, so the page only works when hosted in that form; the
        /// button text is a fixed literal, not looked up through ApplicationTextManager.
        /// </summary>
        public override void OnEnterPage() {
            ((WizzardForm) ParentForm).CancelButton.Text = "Exit";
        }

        /// <summary>
        /// Never blocks moving on from this page.
        /// </summary>
        public override bool OnNextPage() {
            return true;
        }

        /// <summary>
        /// The box offers only an OK button, and the method returns true when Show reports OK.
        /// </summary>
        public override bool OnCancelPage() {
            string message = ApplicationTextManager.GetString("V.Support.Request.ResultOK.Exit.Message");
            if (System.Windows.Forms.MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK) {
                return true;
            }
            return false;
        }


        private bool ValidateInput() {
            return true;
        }
        
        private void CollectInput() {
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

        /// <summary>
        /// SuspendLayout/ResumeLayout and the image's BeginInit/EndInit bracket the setup so layout
        /// runs after all controls are configured and added.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestMsgFinish));
            this.PageToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.SystemColors.Window;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Name = "label1";
            // 
            // ImageLeft
            // 
            this.ImageLeft.Image = global::TORBENIX.TORBENIXResources.ImageManager.GetImage("Gui/Dialogs.WizzardWatermark");
            resources.ApplyResources(this.ImageLeft, "ImageLeft");
            this.ImageLeft.Name = "ImageLeft";
            this.ImageLeft.TabStop = false;
            // 
            // SupportRequestMsgFinish
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ImageLeft);
            resources.ApplyResources(this, "$this");
            this.Name = "SupportRequestMsgFinish";
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).EndInit();
            this.ResumeLayout(false);

        }

    }
}
