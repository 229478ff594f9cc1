/*
 * Shows a modal dialog that asks for one line of text below a bold title, an information block and
 * a field label. Show fills the caption, title, info, label and starting text, opens the form with
 * ShowDialog and writes the box's text back through the ref argument only when the result is OK.
 * Ok sets that result and closes the form, Cancel or Escape ends with Cancel, and the button
 * captions are swapped for localized strings when the form is first shown.
 */
using System;
using System.Windows.Forms;

using HS.Services;

namespace TORBENIX.Support
  {
    /// <summary>
    /// Input Screen with 4 Textfields of which 3 are ReadOnly
    /// </summary>
    public class InputForm : Form
      {
        #region Designer

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button OkButton;
        /// <summary>
        /// This field hides the inherited Form.CancelButton property, which is why
        /// InitializeComponent assigns the form's cancel button through base.
        /// </summary>
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox InputTextBox;
        private System.Windows.Forms.Label InputLabel;
        private System.Windows.Forms.Label TitleLabel;
        private System.Windows.Forms.Label InformationLabel;
        #endregion

        /// <summary>
        /// Clean up resources
        /// </summary>
        protected override void Dispose(bool disposing)
          {
            base.Dispose(disposing);

            if (disposing)
              components.Dispose();
          } // Dispose

        #region component designer

        /// <summary>
        /// Lays out the fixed-size dialog. Enter presses Ok through AcceptButton, Escape presses
        /// the Cancel button, whose DialogResult is Cancel, and ControlBox false removes the
        /// title-bar buttons.
        /// </summary>
        private void InitializeComponent()
          {
            this.components = new System.ComponentModel.Container();
            this.OkButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.InputTextBox = new System.Windows.Forms.TextBox();
            this.InputLabel = new System.Windows.Forms.Label();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.InformationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // OkButton
            // 
            this.OkButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.OkButton.Location = new System.Drawing.Point(312, 202);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(64, 24);
            this.OkButton.TabIndex = 9;
            this.OkButton.Text = "Ok";
            this.OkButton.Click += new System.EventHandler(this.OnOkButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CancelButton.Location = new System.Drawing.Point(384, 202);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(64, 24);
            this.CancelButton.TabIndex = 10;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Location = new System.Drawing.Point(0, 184);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(456, 3);
            this.panel1.TabIndex = 11;
            // 
            // InputTextBox
            // 
            this.InputTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.InputTextBox.Location = new System.Drawing.Point(144, 144);
            this.InputTextBox.Name = "InputTextBox";
            this.InputTextBox.Size = new System.Drawing.Size(304, 21);
            this.InputTextBox.TabIndex = 8;
            // 
            // InputLabel
            // 
            this.InputLabel.Location = new System.Drawing.Point(125, 127);
            this.InputLabel.Name = "InputLabel";
            this.InputLabel.Size = new System.Drawing.Size(216, 17);
            this.InputLabel.TabIndex = 6;
            // 
            // TitleLabel
            // 
            this.TitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.TitleLabel.Location = new System.Drawing.Point(125, 9);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(323, 20);
            this.TitleLabel.TabIndex = 5;
            // 
            // InformationLabel
            // 
            this.InformationLabel.Location = new System.Drawing.Point(125, 38);
            this.InformationLabel.Name = "InformationLabel";
            this.InformationLabel.Size = new System.Drawing.Size(323, 74);
            this.InformationLabel.TabIndex = 4;
            // 
            // InputForm
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.BackColor = System.Drawing.SystemColors.Window;
            base.CancelButton = this.CancelButton;
            this.ClientSize = new System.Drawing.Size(456, 245);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Controls.Add(this.InformationLabel);
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.InputLabel);
            this.Controls.Add(this.InputTextBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.OkButton);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
            this.ControlBox = false;
            this.ResumeLayout(false);
            this.PerformLayout();
          }
        #endregion

        /// <summary>
        /// ctor
        /// </summary>
        public InputForm()
          {
            InitializeComponent();

            Caption = "";
            Information = "";
            Title = "";
            Label = "";

            InputTextBox.Focus();
          } // ctor
        private void OnOkButton_Click(object sender, System.EventArgs e)
          {
            // InputText reads and writes InputTextBox.Text, so the value Show copies back is
            // whatever the box holds when Ok is pressed.
            InputText = InputTextBox.Text;
            DialogResult = DialogResult.OK;
            Close();
          } // OnOkbutton_Click

        #region Properties

        /// <summary>
        /// gets or sets the Title
        /// </summary>
        public string Title
          {
            get { return TitleLabel.Text; }
            set { TitleLabel.Text = value; }
          } // Title

        /// <summary>
        /// gets or sets the Caption
        /// </summary>
        public string Caption
          {
            // Caption is the window's title-bar text; Title is the bold label inside the form.
            get { return Text; }
            set { Text = value; }
          } // Caption

        /// <summary>
        /// gets or sets the Information
        /// </summary>
        public string Information
          {
            get { return InformationLabel.Text; }
            set { InformationLabel.Text = value; }
          } // Information

        /// <summary>
        /// gets or sets the Label
        /// </summary>
        public string Label
          {
            get { return InputLabel.Text; }
            set { InputLabel.Text = value; }
          } // Label

        /// <summary>
        /// sets or gets the visible inputText - text
        /// </summary>
        public string InputText
          {
            get { return InputTextBox.Text; }
            set { InputTextBox.Text = value; }
          } // InputText

        /// <summary>
        /// custom shown method
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
          {
            // Runs when the form is first shown, so the designer's "Ok" and the blank Cancel
            // caption are replaced by localized text before the user sees the buttons.
            OkButton.Text = Language.GetString("OK");
            CancelButton.Text = Language.GetString("Cancel");

            base.OnShown(e);
          } // OnShown

        #endregion   

        /// <summary>
        /// custom show static method
        /// </summary>
        /// <param name="caption">the caption of the form</param>
        /// <param name="title">the title</param>
        /// <param name="info">the informations</param>
        /// <param name="label">the inputlabel</param>
        /// <param name="text">the InputText</param>
        /// <returns>DialogResult</returns>
        public static DialogResult Show(string caption, string title, string info, string label, ref string text)
          {
            // The using block disposes the dialog and its controls once the result and the text
            // have been taken.
            using (InputForm form = new InputForm())
              {
                form.Title = title;
                form.Caption = caption;
                form.Information = info;
                form.Label = label;
                form.InputText = text;
                DialogResult res = form.ShowDialog();
                // Only OK copies the edited text back; on Cancel the caller's string keeps its
                // original value.
                if (res == DialogResult.OK)
                  text = form.InputText;
                return res;
              } // using
          } // Show
      } // InputForm
  } // namespace TORBENIX.Support
