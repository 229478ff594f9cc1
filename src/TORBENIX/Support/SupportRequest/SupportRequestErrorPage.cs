/*
 * Collects the details of a reported problem: a category, up to nine ticked causes, a TV channel,
 * a free description and a source line. OnEnterPage resets the shared agent monitor, refills the
 * category list, preselects it from the choice made on MessageTypePage and records the channel and
 * source. Next and Cancel both run CheckLazyDescription and then ValidateInput. A passing
 * validation calls CollectInput, which composes the user message, adds monitor entries and
 * serializes MCAgentWizzard.agentParameters as XML into
 * SupportMsg.SupportInfo.SupportMessageFileName, the file that SupportRequestResumePage later
 * reads and deletes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using HS.Gui.Wizzard;

using HS.Services;

namespace TORBENIX.Support.SupportRequest
  {
    /// <summary>
    /// Wizzard page for the announced error.
    /// </summary>
    public class SupportRequestErrorPage : SupportRequestPage
      {
        #region Designer

        private IContainer components;

        private ToolTip FormToolTip;
        #endregion

        /// <summary>
        /// Cause0 to Cause8 each pair a localized label with monitor key Conf_ErrorCause0 to
        /// Conf_ErrorCause8 in CollectInput; Cause7 also takes part in the lazy-description check.
        /// </summary>
        private CheckBox Cause4CheckBox;
        private CheckBox Cause1CheckBox;
        private CheckBox Cause2CheckBox;
        private CheckBox Cause3CheckBox;
        private CheckBox Cause0CheckBox;
        private CheckBox Cause5CheckBox;
        private CheckBox Cause6CheckBox;
        private CheckBox Cause7CheckBox;
        private CheckBox Cause8CheckBox;
        private GroupBox SpecificationGroup;
        private TextBox TvChannelTextBox;
        private Label TvChannelLabel;
        private GroupBox DescriptionGroupBox;
        private Label DescriptionLabel;
        private TextBox DescriptionTextBox;
        private Label label1;
        private Label ErrorCauseLabel;
        private Label CaseSchemeLabel;
        /// <summary>
        /// Drop-down list only, so the category text that starts the message is one of the items
        /// OnEnterPage loads, or empty when nothing is selected.
        /// </summary>
        private ComboBox CaseSchemeCbx;
        private Label SourceLabel;
        private TextBox SourceTextBox;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public SupportRequestErrorPage()
          {
            InitializeComponent();

            PageTitle = "SF_14";
            PageDescription = "SF_15";

            CaseSchemeLabel.Text = Language.GetString("SF_10");
            DescriptionLabel.Text = Language.GetString("SF_11");

            ErrorCauseLabel.Text = Language.GetString("SF_22");

            Cause0CheckBox.Text = Language.GetString("SF_17");
            Cause0CheckBox.Checked = false;

            Cause1CheckBox.Text = Language.GetString("SF_18");
            Cause1CheckBox.Checked = false;

            Cause2CheckBox.Text = Language.GetString("SF_19");
            Cause2CheckBox.Checked = false;

            Cause3CheckBox.Text = Language.GetString("SF_20");
            Cause3CheckBox.Checked = false;

            Cause4CheckBox.Text = Language.GetString("SF_21");
            Cause4CheckBox.Checked = false;

            Cause5CheckBox.Text = Language.GetString("SF_27");
            Cause5CheckBox.Checked = false;

            Cause6CheckBox.Text = Language.GetString("SF_28");
            Cause6CheckBox.Checked = false;

            Cause7CheckBox.Text = Language.GetString("SF_29");
            Cause7CheckBox.Checked = false;

            Cause8CheckBox.Text = Language.GetString("SF_31");
            Cause8CheckBox.Checked = false;

            SpecificationGroup.Text = Language.GetString("SF_23");

            TvChannelLabel.Text = Language.GetString("SF_24");
            // Reads the static helper that SupportMsg creates while it builds itself, so this page
            // must be constructed after that. The channel is filled once here and is not refreshed
            // on later visits.
            TvChannelTextBox.Text = SupportMsg.SupportHelper.TvChannel;

            SourceLabel.Text = Language.GetString("SF_16");
          } // SupportRequestErrorPage

        #region wizzard pattern overrides

        /// <summary>
        /// title token
        /// </summary>
        public override string TitleToken => "SF_14";

        /// <summary>
        /// info token
        /// </summary>
        public override string InfoToken => "SF_15";

        /// <summary>
        /// gets called if we are entering a page
        /// </summary>
        /// <remarks>Either by clicking Next, clicking Back, or displayed based on the SelectedPage property.</remarks>
        public override void OnEnterPage()
          {
            // Runs before the category list and the monitor entries are rebuilt, so re-entering
            // the page repeats the whole setup.
            MCAgentWizzard.agentParameters.ResetMoniterParams();
            // Clearing first keeps repeated visits from doubling the list, and nothing is selected
            // afterwards until a radio match below.
            CaseSchemeCbx.Items.Clear();
            CaseSchemeCbx.Items.AddRange(SupportHelper.UserMessageCategory.ToArray());

            // Maps the MessageTypePage choice to a fixed index: recording 0, playback 1, EPG 2,
            // other 3. The category list therefore needs at least four items, or setting the index
            // throws. Index 3 is also the value CheckLazyDescription tests for.
            foreach (WizzardBasePage page in Owner.Pages)
              if (page.GetType() == typeof(MessageTypePage))
                if (((MessageTypePage)page).RecordingRadio.Checked)
                  CaseSchemeCbx.SelectedIndex = 0;
                else if (((MessageTypePage)page).PlaybackRadio.Checked)
                  CaseSchemeCbx.SelectedIndex = 1;
                else if (((MessageTypePage)page).EPGRadio.Checked)
                  CaseSchemeCbx.SelectedIndex = 2;
                else if (((MessageTypePage)page).OtherRadio.Checked)
                  CaseSchemeCbx.SelectedIndex = 3;

            // These entries hold the values at entry time. A channel edited later is added again
            // as Conf_TvChannel by CollectInput, but a later Source edit is not recorded there.
            MCAgentWizzard.agentParameters.Monitor.AddMonitor("TvChannel", TvChannelTextBox.Text);
            MCAgentWizzard.agentParameters.Monitor.AddMonitor("Source", SourceTextBox.Text);

          } // OnEnterPage

        /// <summary>
        /// gets called if we are clicking next
        /// </summary>
        /// <returns>true if we want to change pages</returns>
        public override bool OnNextPage()
          {
            // Check for 'lazy' user only selecting 'Other' and not completing other parts of form
            if (CheckLazyDescription())
                return false;

            // Check the description is NOT null
            if (DescriptionTextBox.Text == "")
              {
                // Only an exactly empty description is refused here. Whitespace passes, and
                // CollectInput later writes it as "No description...".
                MessageBox.Show(Language.GetString("SF_41"));
                DescriptionTextBox.Focus();
                return false;
              } // if

            // By this point the description is not empty, so the first check in ValidateInput
            // cannot fire on the Next path; only its source prompt can stop the move.
            return ValidateInput();
          } // OnNextPage

        /// <summary>
        /// gets called if we are clicking cancel
        /// </summary>
        /// <returns>true if we want to change pages</returns>
        public override bool OnCancelPage()
          {
            // Check for 'lazy' user only selecting 'Other' and not completing other parts of form
            if (CheckLazyDescription())
              return true;

            // Cancel also validates and, on success, writes the message file, so cancelling a
            // filled-in page still produces that file.
            return ValidateInput();
          } // OnCancelPage

        #endregion

        #region events

        /// <summary>
        /// true if the Form is valid
        /// </summary>
        /// <returns></returns>
        bool ValidateInput()
          {
            // at least user 
            if (Cause0CheckBox.Checked == false && 
              Cause1CheckBox.Checked == false &&
              Cause2CheckBox.Checked == false &&
              Cause3CheckBox.Checked == false &&
              Cause4CheckBox.Checked == false &&
              Cause5CheckBox.Checked == false &&
              Cause6CheckBox.Checked == false &&
              Cause7CheckBox.Checked == false &&
              Cause8CheckBox.Checked == false && DescriptionTextBox.Text == "")
              {
                // Reached only when no cause is ticked and the description is exactly empty, which
                // on the Cancel path is the case for an untouched page.
                MessageBox.Show(Language.GetString("SF_26"));
                return false;
              } // if

            // if the user want to lie about the system allow him to do that
            if (!SourceTextBox.Text.Contains("support@helpdesk.example") && SourceTextBox.Text != Language.GetString("SF_16"))
                if (MessageBox.Show(Language.GetString("SF_40"),
                  Language.GetString("SF_39"),
                  MessageBoxButtons.YesNo, 
                  MessageBoxIcon.Warning, 
                  MessageBoxDefaultButton.Button2) == DialogResult.No)
                return false;

            // information is validate so start collecting the data
            CollectInput();

            // Reaching here means the source check passed or the user answered Yes to the warning,
            // whose default button is No, and CollectInput has already written the file.
            return true;
          } // ValidateInput

        /// <summary>
        /// Identify if the user has selected 'Other' only and the description has not been completed
        /// </summary>
        /// <returns></returns>
        bool CheckLazyDescription()
          {
            // Only "Other" as the category plus the cause 7 box with a blank description triggers
            // this; the box is unticked and the category focused. Next then stays on the page,
            // while Cancel goes ahead.
            if (DescriptionTextBox.Text.Trim() == "" && Cause7CheckBox.Checked && CaseSchemeCbx.SelectedIndex == 3)
              {
                // Unticking Cause7 means a second press goes on to the normal checks instead of
                // stopping here again.
                MessageBox.Show(Language.GetString("SF_42"));
                Cause7CheckBox.Checked = false;
                CaseSchemeCbx.Focus();
                return true;
              } // if
            return false;
          } // CheckLazyDescription

        /// <summary>
        /// Collects all Wizard Monitor information
        /// </summary>
        void CollectInput()
          {
            // build the struct
            string userMessageText;

            // build the error cause information's
            StringBuilder specification = new StringBuilder("\r\n******** ");
            // The description block is a header line, a blank line and the text; whitespace-only
            // text is replaced by the fallback phrase.
            StringBuilder description = new StringBuilder();
            description.Capacity = 20000;
            description.Append("[Description]");
            description.Append("\r\n");
            description.Append("\r\n");
            description.Append(DescriptionTextBox.Text.Trim() == "" ? "No description..." : DescriptionTextBox.Text);

            // The channel is added only when it is not empty. With channel "5" the first line
            // becomes the opening asterisks, three tabs, the localized channel label and 5, then
            // the closing asterisks.
            if (TvChannelTextBox.Text != "")
              {
                specification.Append("\t\t\t" + Language.GetString("SF_24") + TvChannelTextBox.Text);
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_TvChannel", TvChannelTextBox.Text);
              } // if

            // add the user comment
            specification.Append(" *******\r\n\r\n[" + Language.GetString("SF_23") + "]\r\n");

            // Each ticked cause adds one indented dash line under the bracketed heading and one
            // monitor entry. With causes 1 and 4 ticked, two lines follow in index order, and
            // Conf_ErrorCause1 and Conf_ErrorCause4 are added.
            if (Cause0CheckBox.Checked)
              {
                specification.Append("\r\n  - " + Language.GetString("SF_17"));
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_ErrorCause0", Language.GetString("SF_17"));
              } // if

            if (Cause1CheckBox.Checked)
              {
                specification.Append("\r\n  - " + Language.GetString("SF_18"));
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_ErrorCause1", Language.GetString("SF_18"));
              } // if

            if (Cause2CheckBox.Checked)
              {
                specification.Append("\r\n  - " + Language.GetString("SF_19"));
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_ErrorCause2", Language.GetString("SF_19"));
              } // if

            if (Cause3CheckBox.Checked)
              {
                specification.Append("\r\n  - " + Language.GetString("SF_20"));
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_ErrorCause3", Language.GetString("SF_20"));
              } // if

            if (Cause4CheckBox.Checked)
              {
                specification.Append("\r\n  - " + Language.GetString("SF_21"));
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_ErrorCause4", Language.GetString("SF_21"));
              } // if

            if (Cause5CheckBox.Checked)
              {
                specification.Append("\r\n  - " + Language.GetString("SF_27"));
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_ErrorCause5", Language.GetString("SF_27"));
              } // if

            if (Cause6CheckBox.Checked)
              {
                specification.Append("\r\n  - " + Language.GetString("SF_28"));
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_ErrorCause6", Language.GetString("SF_28"));
              } // if

            if (Cause7CheckBox.Checked)
              {
                specification.Append("\r\n  - " + Language.GetString("SF_29"));
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_ErrorCause7", Language.GetString("SF_29"));
              } // if

            if (Cause8CheckBox.Checked)
              {
                specification.Append("\r\n  - " + Language.GetString("SF_31"));
                MCAgentWizzard.agentParameters.Monitor.AddMonitor("Conf_ErrorCause8", Language.GetString("SF_31"));
              } // if

            // The final text is the category, then the specification block, then the description
            // block, separated by blank lines.
            userMessageText = CaseSchemeCbx.Text + "\r\n\r\n" + specification.ToString() + "\r\n\r\n" + description.ToString();

            // StreamWriter creates or overwrites the file, so each successful validation replaces
            // the previous message.
            TextWriter writer = new StreamWriter(SupportMsg.SupportInfo.SupportMessageFileName);
            MCAgentWizzard.agentParameters.Monitor.AddMonitor("UserMessage", userMessageText);
            MCAgentWizzard.agentParameters.Monitor.XmlSerialize = false;
            XmlSerializer ser = new XmlSerializer(typeof(WizzardParamsMsg));
            ser.Serialize(writer, MCAgentWizzard.agentParameters);
            writer.Close();
          } // CollectInput

        #endregion

        #region dispose

        /// <summary>
        /// Clean up resources
        /// </summary>
        /// <param name="disposing">Set to true for disposing</param>
        protected override void Dispose(bool disposing)
          {
            base.Dispose(disposing);

            if (disposing && components != null)
              components.Dispose();
          } // Dispose

        #endregion

        #region component designer

        /// <summary>
        /// Causes 0 to 4 sit in the left column and 5 to 8 in the right, 22 pixels apart, with tab
        /// order following the index. The category and source controls are created inline and added
        /// after the two groups.
        /// </summary>
        private void InitializeComponent()
          {
            this.components = new System.ComponentModel.Container();
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SpecificationGroup = new System.Windows.Forms.GroupBox();
            this.ErrorCauseLabel = new System.Windows.Forms.Label();
            this.Cause0CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause1CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause2CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause3CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause4CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause5CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause6CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause7CheckBox = new System.Windows.Forms.CheckBox();
            this.Cause8CheckBox = new System.Windows.Forms.CheckBox();
            this.TvChannelLabel = new System.Windows.Forms.Label();
            this.TvChannelTextBox = new System.Windows.Forms.TextBox();
            this.DescriptionGroupBox = new System.Windows.Forms.GroupBox();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.DescriptionTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CaseSchemeLabel = new System.Windows.Forms.Label { Name = "CaseSchemeLabel", Location = new System.Drawing.Point(8, 11), Size = new System.Drawing.Size(104, 16) };
            this.CaseSchemeCbx = new System.Windows.Forms.ComboBox { Name = "CaseSchemeCbx", Location = new System.Drawing.Point(120, 8), Size = new System.Drawing.Size(328, 21), DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList };
            this.SourceLabel = new System.Windows.Forms.Label { Name = "SourceLabel", Location = new System.Drawing.Point(8, 387), Size = new System.Drawing.Size(104, 16) };
            this.SourceTextBox = new System.Windows.Forms.TextBox { Name = "SourceTextBox", Location = new System.Drawing.Point(120, 384), Size = new System.Drawing.Size(328, 21) };
            this.SpecificationGroup.SuspendLayout();
            this.DescriptionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SpecificationGroup
            // 
            this.SpecificationGroup.Controls.Add(this.ErrorCauseLabel);
            this.SpecificationGroup.Controls.Add(this.Cause0CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause1CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause2CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause3CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause4CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause5CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause6CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause7CheckBox);
            this.SpecificationGroup.Controls.Add(this.Cause8CheckBox);
            this.SpecificationGroup.Controls.Add(this.TvChannelLabel);
            this.SpecificationGroup.Controls.Add(this.TvChannelTextBox);
            this.SpecificationGroup.Location = new System.Drawing.Point(8, 48);
            this.SpecificationGroup.Name = "SpecificationGroup";
            this.SpecificationGroup.Size = new System.Drawing.Size(440, 172);
            this.SpecificationGroup.TabIndex = 0;
            this.SpecificationGroup.TabStop = false;
            // 
            // ErrorCauseLabel
            // 
            this.ErrorCauseLabel.Location = new System.Drawing.Point(8, 16);
            this.ErrorCauseLabel.Name = "ErrorCauseLabel";
            this.ErrorCauseLabel.Size = new System.Drawing.Size(424, 16);
            this.ErrorCauseLabel.TabIndex = 0;
            // 
            // Cause0CheckBox
            // 
            this.Cause0CheckBox.Location = new System.Drawing.Point(16, 36);
            this.Cause0CheckBox.Name = "Cause0CheckBox";
            this.Cause0CheckBox.Size = new System.Drawing.Size(200, 20);
            this.Cause0CheckBox.TabIndex = 1;
            // 
            // Cause1CheckBox
            // 
            this.Cause1CheckBox.Location = new System.Drawing.Point(16, 58);
            this.Cause1CheckBox.Name = "Cause1CheckBox";
            this.Cause1CheckBox.Size = new System.Drawing.Size(200, 20);
            this.Cause1CheckBox.TabIndex = 2;
            // 
            // Cause2CheckBox
            // 
            this.Cause2CheckBox.Location = new System.Drawing.Point(16, 80);
            this.Cause2CheckBox.Name = "Cause2CheckBox";
            this.Cause2CheckBox.Size = new System.Drawing.Size(200, 20);
            this.Cause2CheckBox.TabIndex = 3;
            // 
            // Cause3CheckBox
            // 
            this.Cause3CheckBox.Location = new System.Drawing.Point(16, 102);
            this.Cause3CheckBox.Name = "Cause3CheckBox";
            this.Cause3CheckBox.Size = new System.Drawing.Size(200, 20);
            this.Cause3CheckBox.TabIndex = 4;
            // 
            // Cause4CheckBox
            // 
            this.Cause4CheckBox.Location = new System.Drawing.Point(16, 124);
            this.Cause4CheckBox.Name = "Cause4CheckBox";
            this.Cause4CheckBox.Size = new System.Drawing.Size(200, 20);
            this.Cause4CheckBox.TabIndex = 5;
            // 
            // Cause5CheckBox
            // 
            this.Cause5CheckBox.Location = new System.Drawing.Point(224, 36);
            this.Cause5CheckBox.Name = "Cause5CheckBox";
            this.Cause5CheckBox.Size = new System.Drawing.Size(208, 20);
            this.Cause5CheckBox.TabIndex = 6;
            // 
            // Cause6CheckBox
            // 
            this.Cause6CheckBox.Location = new System.Drawing.Point(224, 58);
            this.Cause6CheckBox.Name = "Cause6CheckBox";
            this.Cause6CheckBox.Size = new System.Drawing.Size(208, 20);
            this.Cause6CheckBox.TabIndex = 7;
            // 
            // Cause7CheckBox
            // 
            this.Cause7CheckBox.Location = new System.Drawing.Point(224, 80);
            this.Cause7CheckBox.Name = "Cause7CheckBox";
            this.Cause7CheckBox.Size = new System.Drawing.Size(208, 20);
            this.Cause7CheckBox.TabIndex = 8;
            // 
            // Cause8CheckBox
            // 
            this.Cause8CheckBox.Location = new System.Drawing.Point(224, 102);
            this.Cause8CheckBox.Name = "Cause8CheckBox";
            this.Cause8CheckBox.Size = new System.Drawing.Size(208, 20);
            this.Cause8CheckBox.TabIndex = 9;
            // 
            // TvChannelLabel
            // 
            this.TvChannelLabel.Location = new System.Drawing.Point(16, 148);
            this.TvChannelLabel.Name = "TvChannelLabel";
            this.TvChannelLabel.Size = new System.Drawing.Size(100, 16);
            this.TvChannelLabel.TabIndex = 10;
            // 
            // TvChannelTextBox
            // 
            this.TvChannelTextBox.Location = new System.Drawing.Point(120, 145);
            this.TvChannelTextBox.Name = "TvChannelTextBox";
            this.TvChannelTextBox.Size = new System.Drawing.Size(312, 21);
            this.TvChannelTextBox.TabIndex = 11;
            // 
            // DescriptionGroupBox
            // 
            this.DescriptionGroupBox.Controls.Add(this.DescriptionLabel);
            this.DescriptionGroupBox.Controls.Add(this.DescriptionTextBox);
            this.DescriptionGroupBox.Location = new System.Drawing.Point(8, 226);
            this.DescriptionGroupBox.Name = "DescriptionGroupBox";
            this.DescriptionGroupBox.Size = new System.Drawing.Size(440, 130);
            this.DescriptionGroupBox.TabIndex = 1;
            this.DescriptionGroupBox.TabStop = false;
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Location = new System.Drawing.Point(8, 16);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(424, 16);
            this.DescriptionLabel.TabIndex = 0;
            // 
            // DescriptionTextBox
            // 
            this.DescriptionTextBox.Location = new System.Drawing.Point(8, 36);
            this.DescriptionTextBox.Multiline = true;
            this.DescriptionTextBox.Name = "DescriptionTextBox";
            this.DescriptionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.DescriptionTextBox.Size = new System.Drawing.Size(424, 86);
            this.DescriptionTextBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 362);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(440, 16);
            this.label1.TabIndex = 2;
            // 
            // SupportRequestErrorPage
            // 
            this.Controls.Add(this.SpecificationGroup);
            this.Controls.Add(this.DescriptionGroupBox);
            this.Controls.Add(this.label1);
            this.Controls.AddRange(new Control[] { this.CaseSchemeLabel, this.CaseSchemeCbx, this.SourceLabel, this.SourceTextBox });
            this.Size = new System.Drawing.Size(456, 440);
            this.Name = "SupportRequestErrorPage";
            this.SpecificationGroup.ResumeLayout(false);
            this.SpecificationGroup.PerformLayout();
            this.DescriptionGroupBox.ResumeLayout(false);
            this.DescriptionGroupBox.PerformLayout();
            this.ResumeLayout(false);
          } // InitializeComponent

        #endregion
      } // SupportRequestErrorPage
  } // namespace TORBENIX.Support.SupportRequest
