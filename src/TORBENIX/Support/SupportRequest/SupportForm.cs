/*
 * Wizard form for a support request. Its constructor builds the form and then replaces the static
 * SupportInfo and SupportHelper with new instances, and SetupPages adds the contact page. Because
 * both are static, any code reaches them through the class, and a new form replaces whatever an
 * earlier form left there.
 */
using HS.Gui.Wizzard;
using HS.Tools;

namespace TORBENIX.Support.SupportRequest {

    public class SupportForm : WizzardBaseForm {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private static SupportInfo _supportInfo;
        private static SupportHelper _supportHelper;

        public SupportForm() {
            this.InitializeComponent();
            SupportForm.SupportInfo = new SupportInfo();
            // The SupportHelper constructor creates the temporary support folder, so building this
            // form writes to the disk.
            SupportForm.SupportHelper = new SupportHelper();
        }

        
        public override void SetupPages() {
            this.AddPage(new SupportRequestContactPage());
        }


        public static SupportInfo SupportInfo {
            get { return _supportInfo; }
            set { _supportInfo = value; }
        }

        internal static SupportHelper SupportHelper {
            get { return _supportHelper; }
            set { _supportHelper = value; }
        }
        

        public override void OnSelectedPageChangeing(WizzardBasePage lastPage, WizzardBasePage newPage) {
            base.OnSelectedPageChangeing(lastPage, newPage);
        }

        public override void OnSelectedPageChanged(WizzardBasePage lastPage, WizzardBasePage newPage) {
            base.OnSelectedPageChanged(lastPage, newPage);
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Only the designer container is disposed here; the static SupportInfo and
            // SupportHelper outlive the form.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportForm));
            this.SuspendLayout();
            // 
            // SupportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Icon = global::HS.Gui.LayoutService.Icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SupportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
            this.ResumeLayout(false);

        }
    }
}
