using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORBENIX.Authoring
{
    partial class PreviewMenu
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        private string _previewPath="";
        private bool mAllowClose=false;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(){
            this.SuspendLayout();
            this.ClientSize = new Size(244, 222);
            this.Name = "PreviewMenu";
            this.Text = "Preview Message";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
