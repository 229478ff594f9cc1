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
        private PictureBox picture;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(){
            this.picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.Black };
            this.SuspendLayout();
            this.Controls.Add(this.picture);
            this.ClientSize = new Size(244, 222);
            this.Name = "PreviewMenu";
            this.Text = "Preview Message";
            this.Shown += PreviewMenu_Shown;
            this.FormClosing += PreviewMenu_FormClosing;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
