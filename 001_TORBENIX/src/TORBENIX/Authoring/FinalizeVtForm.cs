using System;
using System.ComponentModel;
using System.Windows.Forms;
using OBTARIX.Gui;
using OBTARIX.Gui.CommandManagement;
using TORBENIX.Support;
using TORBENIX.Projects;
using System.Drawing;
using OBTARIX.Resources;
using TORBENIX.Authoring;

namespace TORBENIX.Authoring
{
    public class FinalizeVtForm : Form
    {
        private bool complete;
        private int cursorCount;
        private int cursorTimer;

        public CommandManager Handler;

        private IContainer components;
        private Panel headerPanel;
        private PictureBox headerPicture;
        private Label headerLabel;
        private Panel buttonPanel;
        private Button authorButton;
        private Label infoLabel;
        private Panel contentPanel;
        private Panel step1Panel;
        private PictureBox step1Picture;
        private Label step1Label;
        private Panel step2Panel;
        private Label step2Label;
        private PictureBox step2Picture;
        private Panel separatorPanel;
        private Panel progressPanel;
        private Button backButton;
        private ProgressBar totalProgressBar;
        private ProgressBar stepProgressBar;
        private Timer progressTimer;
        private LinkLabel helpLink;
        private Panel messagePanel;
        private Label messageLabel;
        private PictureBox messagePicture;
        
        #region Constructor

        public FinalizeVtForm()
        {
        }

        #endregion Constructor

        private static Image GetBitMap(string resourceName)
        {
            return null;
        }

        private void FinalizeVtForm_Load(object sender, EventArgs e)
        {
        
        }

        #region Private Methods

        private void authorButton_Click(object sender, EventArgs e)
        {
        }

        private void progressTimer_Tick(object sender, EventArgs e)
        {
        }

        // enable/disable the finialize button.
        // we may only do this once since it takes a while to do and once we do it we can't edit the project anymore.
        // this is why we need to do a save as before we can press this button.
        private void EnableBurn()
        {
        }

        private void backButton_Click(object sender, EventArgs e)
        {
        }

        private void FinalizeVtForm_Shown(object sender, EventArgs e)
        {
        }

        private void helpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        #endregion Private Methods

        protected override void Dispose(bool disposing)
        {
        }

        private void InitializeComponent()
        {
        }
    }
}
