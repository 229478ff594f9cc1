using System;
using System.ComponentModel;
using System.Windows.Forms;
using TORBENIX.Support;
using TORBENIX.TS;

namespace TORBENIX.Authoring
{
    public class Teletext : Form
    {
        static string thePath;

        private TSreader mTelevisionFile;
        private bool PtsRolled;
        private int StartPTS;
        private DecodeTeletext thisTeletext;
        private int currPageNumber;
        private string logMessage;

        private IContainer components;
        private TextBox pageBox;
        private Label pageLabel;
        private Label subtitleLabel;
        private TextBox pathBox;
        private Button nextButton;
        private Label titleLabel;
        private Button backButton;
        private Button okButton;
        private RichTextBox subtitleBox;
        private Button cancelButton;
        private Panel buttonPanel;
        private ToolTip toolTip;

        public Teletext()
        {
        }

        private void loadTeletext()
        {
        }

        private void loadTeletext(int pageNum)
        {
        }

        private void UpdateSubtitleInfo(string text)
        {
        }

        private void Teletext_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
        private void Teletext_Load(object sender, EventArgs e)
        {

        }

        private void nextButton_Click(object sender, EventArgs e)
        {

        }

        private void backButton_Click(object sender, EventArgs e)
        {

        }

        private void Teletext_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void pageBox_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void okButton_Click(object sender, EventArgs e)
        {

        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            return false;
        }

        protected override void Dispose(bool disposing)
        {
        }

        private void InitializeComponent()
        {
        }

        static Teletext()
        {
        }
    }
}
