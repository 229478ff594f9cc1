using System.Drawing;
using System.Windows.Forms;

namespace TORBENIX.Authoring
{
    partial class BurnForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                foreach (WriterInterfaceGeneric writer in cbxWriter.Items)
                    writer.Dispose();
            }
            base.Dispose(disposing);
        }

        private GroupBox panelWriter1;
        private GroupBox panelWriter2;
        private RadioButton opWriter1;
        private RadioButton opWriter2;
        private ComboBox cbxWriter;
        private ComboBox cbxDiskType;
        private Label label1;
        private Label label2;
        private ProgressBar writeProgress;
        private Label lblRemainingTime;
        private Button btnShowReport;
        private Button btnPreview;
        private Button btnStart;
        private Button btnNext;
        private Button btnCancel;

        // the mode group (the options, the writer, the disc type), the media info, the progress group, the buttons
        private void InitializeComponent()
        {
            panelWriter1 = new GroupBox { Name = "panelWriter1", Location = new Point(12, 12), Size = new Size(446, 104) };
            opWriter1 = new RadioButton { Name = "opWriter1", Location = new Point(12, 20), Size = new Size(420, 22), Checked = true };
            opWriter2 = new RadioButton { Name = "opWriter2", Location = new Point(12, 44), Size = new Size(420, 22) };
            cbxWriter = new ComboBox { Name = "cbxWriter", Location = new Point(12, 70), Size = new Size(270, 22), DropDownStyle = ComboBoxStyle.DropDownList };
            cbxDiskType = new ComboBox { Name = "cbxDiskType", Location = new Point(292, 70), Size = new Size(140, 22), DropDownStyle = ComboBoxStyle.DropDownList };
            panelWriter1.Controls.AddRange(new Control[] { opWriter1, opWriter2, cbxWriter, cbxDiskType });
            label1 = new Label { Name = "label1", Location = new Point(12, 124), Size = new Size(446, 34) };
            label2 = new Label { Name = "label2", Location = new Point(12, 160), Size = new Size(446, 20) };
            panelWriter2 = new GroupBox { Name = "panelWriter2", Location = new Point(12, 186), Size = new Size(446, 72) };
            writeProgress = new ProgressBar { Name = "writeProgress", Location = new Point(12, 22), Size = new Size(420, 18), Maximum = _MAX_PROGRESS };
            lblRemainingTime = new Label { Name = "lblRemainingTime", Location = new Point(12, 46), Size = new Size(420, 20) };
            panelWriter2.Controls.AddRange(new Control[] { writeProgress, lblRemainingTime });
            btnShowReport = new Button { Name = "btnShowReport", Location = new Point(12, 270), Size = new Size(130, 26) };
            btnPreview = new Button { Name = "btnPreview", Location = new Point(148, 270), Size = new Size(74, 26), Text = "Preview" };
            btnStart = new Button { Name = "btnStart", Location = new Point(228, 270), Size = new Size(74, 26), Text = "Start" };
            btnNext = new Button { Name = "btnNext", Location = new Point(308, 270), Size = new Size(74, 26), Text = "Next" };
            btnCancel = new Button { Name = "btnCancel", Location = new Point(388, 270), Size = new Size(70, 26), Text = "Cancel" };
            SuspendLayout();
            ClientSize = new Size(470, 308);
            Controls.AddRange(new Control[] { panelWriter1, label1, label2, panelWriter2, btnShowReport, btnPreview, btnStart, btnNext, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "BurnForm";
            Load += ProgramFormLoad;
            FormClosing += BurnForm_FormClosing;
            cbxDiskType.SelectedIndexChanged += cbxDiskType_SelectedIndexChanged;
            btnShowReport.Click += btnShowReport_Click;
            btnPreview.Click += btnPreview_Click;
            btnStart.Click += btnStart_Click;
            btnNext.Click += btnNext_Click;
            btnCancel.Click += btnCancel_Click;
            ResumeLayout(false);
        }
    }
}
