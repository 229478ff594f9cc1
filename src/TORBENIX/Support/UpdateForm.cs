/*
 * Offers a newer program version and downloads it. CheckForUpdate asks UpdateHelper for a version
 * and reports either an error or the absence of an update. Otherwise it fills the shared
 * Support.UpdateInfo and shows this form modally, with version, info and size in a browser panel.
 * Update downloads the executable into a _temp_ folder beside the application, appends a patch
 * part when the state is Patch1, and closes with OK only when every part arrived. DownloadData
 * resumes a partial file with a range request, streams the body while pumping messages, and sets
 * the state to Error on any exception.
 */
using System.Windows.Forms;
using HS.Gui;
using HS.Tools;
using TORBENIX.Support.SupportRequest;

namespace TORBENIX.Support {
    
    
    public class UpdateForm : System.Windows.Forms.Form {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button UpdateButton;
        private System.Windows.Forms.Button CancelButton;
        private HS.Gui.Controls.FormHeading Heading;
        private System.Windows.Forms.Label TextLabel;
        private System.Windows.Forms.Panel Limiter;
        private System.Windows.Forms.WebBrowser UpdateInfoBrowser;
        private System.Windows.Forms.Panel InfoPanel;
        private System.Windows.Forms.ToolTip FormToolTip;
        private System.Windows.Forms.ProgressBar DownloadProgressBar;
        private System.Windows.Forms.Timer timer;

        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposing the container also disposes the tool tip and the timer, which were created
            // with it.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateForm));
            this.UpdateButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.Heading = new HS.Gui.Controls.FormHeading();
            this.TextLabel = new System.Windows.Forms.Label();
            this.Limiter = new System.Windows.Forms.Panel();
            this.UpdateInfoBrowser = new System.Windows.Forms.WebBrowser();
            this.InfoPanel = new System.Windows.Forms.Panel();
            this.FormToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.DownloadProgressBar = new System.Windows.Forms.ProgressBar();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.Limiter.SuspendLayout();
            this.InfoPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // UpdateButton
            // 
            this.UpdateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.UpdateButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.UpdateButton, "UpdateButton");
            this.UpdateButton.Name = "UpdateButton";
            this.UpdateButton.UseVisualStyleBackColor = true;
            this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.CancelButton, "CancelButton");
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.UseVisualStyleBackColor = true;
            // 
            // Heading
            // 
            resources.ApplyResources(this.Heading, "Heading");
            this.Heading.Heading = "";
            this.Heading.Image = global::TORBENIX.TORBENIXResources.ImageManager.GetImage("Gui/Form.Header.Color");
            this.Heading.Name = "Heading";
            this.Heading.positionImage = true;
            this.Heading.Token = "V.Support.Update.Title";
            this.Heading.UseMnemonic = false;
            // 
            // TextLabel
            // 
            resources.ApplyResources(this.TextLabel, "TextLabel");
            this.TextLabel.Name = "TextLabel";
            // 
            // Limiter
            // 
            this.Limiter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Limiter.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            resources.ApplyResources(this.Limiter, "Limiter");
            this.Limiter.Controls.Add(this.UpdateInfoBrowser);
            this.Limiter.Name = "Limiter";
            // 
            // UpdateInfoBrowser
            // 
            this.UpdateInfoBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            resources.ApplyResources(this.UpdateInfoBrowser, "UpdateInfoBrowser");
            this.UpdateInfoBrowser.Name = "UpdateInfoBrowser";
            this.UpdateInfoBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.UpdateInfoBrowser_DocumentCompleted);
            // 
            // InfoPanel
            // 
            this.InfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.InfoPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            resources.ApplyResources(this.InfoPanel, "InfoPanel");
            this.InfoPanel.Controls.Add(this.DownloadProgressBar);
            this.InfoPanel.Controls.Add(this.TextLabel);
            this.InfoPanel.Controls.Add(this.Limiter);
            this.InfoPanel.Name = "InfoPanel";
            // 
            // FormToolTip
            // 
            this.FormToolTip.ToolTipTitle = "Guide";
            // 
            // DownloadProgressBar
            // 
            this.DownloadProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            resources.ApplyResources(this.DownloadProgressBar, "DownloadProgressBar");
            this.DownloadProgressBar.Name = "DownloadProgressBar";
            // 
            // timer
            // 
            this.timer.Interval = 1;
            this.timer.Tick += new System.EventHandler(this.OnTimer_Tick);
            // 
            // UpdateForm
            // 
            this.AcceptButton = this.UpdateButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            base.CancelButton = this.CancelButton;
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.UpdateButton);
            this.Controls.Add(this.InfoPanel);
            this.Controls.Add(this.Heading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.HelpButton = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.UpdateForm_Shown);
            this.Limiter.ResumeLayout(false);
            this.InfoPanel.ResumeLayout(false);
            this.InfoPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public UpdateForm() {
            this.InitializeComponent();
            // Each value is HTML-encoded before going into the page, so markup characters in the
            // update data show as text.
            this.UpdateInfoBrowser.DocumentText = "<html><body><h3>" + System.Net.WebUtility.HtmlEncode(UpdateHelper.Version) + "</h3><p>" + System.Net.WebUtility.HtmlEncode(UpdateHelper.Info)
                + "</p><p>" + System.Net.WebUtility.HtmlEncode(UpdateHelper.Size) + "</p></body></html>";
        }

        /// <summary>Checks for an update of this program and offers the one found for download.</summary>
        public static void CheckForUpdate(IWin32Window owner) {
            try {
                Support.UpdateInfo.Version = UpdateHelper.Version;
            }
            catch (System.Exception e) {
                HS.Gui.MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An empty version string from UpdateHelper means no update is available; the user is
            // told and the form is not opened.
            if (Support.UpdateInfo.Version == "") {
                HS.Gui.MessageBox.Show("There is no update.", ApplicationTextManager.GetString("V.Support.Update.Title"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // EntryName is the executable's file name without extension, e.g. App for App.exe; it
            // names both the remote and the local file.
            Support.UpdateInfo.EntryName = System.IO.Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath);
            Support.UpdateInfo.State = ProgramState.Normal;
            using (UpdateForm form = new UpdateForm())
                form.ShowDialog(owner);
        }
        
        private void UpdateForm_Shown(object sender, System.EventArgs e) {
            // The one-millisecond timer defers the switch from progress display to browser panel
            // until the form is on screen.
            this.timer.Start();
        }
        
        private void OnTimer_Tick(object sender, System.EventArgs e) {
            // Stopped on its first tick, so the switch runs once per showing.
            this.timer.Stop();
            this.DownloadProgressBar.Visible = false;
            this.TextLabel.Visible = false;
            this.Limiter.Visible = true;
        }

        private void UpdateButton_Click(object sender, System.EventArgs e) {
            System.IO.FileStream fileStream = default(System.IO.FileStream) ;
            System.IO.Stream fileDataStream = default(System.IO.Stream) ;
            string remoteFileName = default(string) ;
            string localFileName = default(string) ;
            System.Net.WebResponse webResponse = default(System.Net.WebResponse) ;

            // Hiding both buttons keeps them out of reach while DownloadData pumps messages.
            this.UpdateButton.Visible = false;
            this.CancelButton.Visible = false;            
            
            this.DownloadProgressBar.Value = 0;
            this.DownloadProgressBar.Anchor &= ~AnchorStyles.Right; // Do not auto-size when IPC-Progress changes.
            
            this.DownloadProgressBar.Visible = true;
            
            // With Version 5.2 and EntryName App, the URL is UpdateURL followed by 5.2/App.exe,
            // and the local file is App.exe in the _temp_ folder under the application directory.
            remoteFileName = SupportHelper.UpdateURL + Support.UpdateInfo.Version.ToString() + "/" + Support.UpdateInfo.EntryName + ".exe";
            localFileName = System.IO.Path.Combine(System.IO.Path.Combine(HS.Tools.ApplicationInfo.ApplicationDirectory, "_temp_"), Support.UpdateInfo.EntryName + ".exe");
            bool downloaded = this.DownloadData(remoteFileName, localFileName);
            // The patch part follows the program; a part not fetched fails the download as a whole.
            if (downloaded && Support.UpdateInfo.State == ProgramState.Patch1) {
                try {
                    using (fileStream = new System.IO.FileStream(localFileName, System.IO.FileMode.Open, System.IO.FileAccess.Write, System.IO.FileShare.Write))
                    using (webResponse = System.Net.WebRequest.Create(SupportHelper.UpdateURL + Support.UpdateInfo.Version.ToString() + "/" + Support.UpdateInfo.EntryName + ".shl").GetResponse())
                    using (fileDataStream = webResponse.GetResponseStream()) {
                        // Seeking to the end appends the .shl data after the downloaded
                        // executable; FileMode.Open needs the file DownloadData just wrote.
                        fileStream.Seek(fileStream.Length, System.IO.SeekOrigin.Begin);
                        byte[] buffer = new byte[4096];
                        while (true) {
                            int readCount = fileDataStream.Read(buffer, 0, buffer.Length);
                            if (readCount == 0) break;
                            fileStream.Write(buffer, 0, readCount);
                        }
                    }
                }
                catch (System.Exception e2) {
                    HS.Gui.MessageBox.Show(e2.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    downloaded = false;
                }
            }
            // On failure the partial file is deleted and the buttons come back, so the next
            // attempt starts a new download instead of resuming.
            if (downloaded) {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else {
                System.IO.File.Delete(localFileName);
                
                this.DownloadProgressBar.Visible = false;
                
                this.UpdateButton.Visible = true;
                this.CancelButton.Visible = true;
            }
        }
        
        private bool DownloadData(string url, string filePath) {
            System.Net.HttpWebRequest httpRequest = default(System.Net.HttpWebRequest) ;
            System.IO.FileStream fileStream = default(System.IO.FileStream) ;
            System.Net.HttpWebResponse httpResponse = default(System.Net.HttpWebResponse) ;
            long startPos = 0;
            
            try {
                httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
                // An existing file is treated as a partial download: the range header asks only
                // for bytes from its current length, and the stream appends. Only the fresh-file
                // branch sets 10-second timeouts and creates the target folder when it is missing.
                if (System.IO.File.Exists(filePath) == true) {
                    httpRequest.AddRange(new System.IO.FileInfo(filePath).Length);
                    fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.Write);
                }
                else {
                    httpRequest.Timeout = 10000;
                    httpRequest.ReadWriteTimeout = 10000;
                    if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(filePath))) {
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
                    }
                    fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                }
                
                // The shared transfer counters are reset here; the loop below counts in the local
                // startPos.
                Support.UpdateInfo.BytesTransferred = startPos;
                Support.UpdateInfo.TotalBytes = 0;
                
                httpResponse = (System.Net.HttpWebResponse) httpRequest.GetResponse();
                // A whole file (200) where a part was asked for is written anew, not appended.
                if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK && fileStream.Length > 0) {
                    fileStream.Close();
                    fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                }
                // Both 200 and 206 carry a body to save, and ContentLength is the size of that
                // body. With a resumed 3000-byte file and 7000 bytes left, the bar runs from 0 to
                // 7000 while startPos counts only this response.
                if (httpResponse.StatusCode == System.Net.HttpStatusCode.OK | httpResponse.StatusCode == System.Net.HttpStatusCode.PartialContent) {
                    this.DownloadProgressBar.Anchor |= AnchorStyles.Right; // Auto-size when IPC-Progress changes.
                    
                    System.IO.Stream dataStream = httpResponse.GetResponseStream();
                    
                    byte[] respBuffer = new byte[4096];
                
                    this.DownloadProgressBar.Minimum = 0;
                    // A length not given (-1) leaves the bar at zero.
                    this.DownloadProgressBar.Maximum = (int) System.Math.Max(httpResponse.ContentLength, 0);
                    this.DownloadProgressBar.Value = 0;
                
                    while (true) {
                	    // Min keeps Value within Maximum, since a ProgressBar throws when Value
                	    // exceeds it, e.g. when more bytes arrive than ContentLength announced.
                	    this.DownloadProgressBar.Value = (int) System.Math.Min(startPos, this.DownloadProgressBar.Maximum);
                        
                        int bytesSize = dataStream.Read(respBuffer, 0, respBuffer.Length);
                        
                        if (bytesSize <= 0) {
                            break;
                        }
                        
                        // DoEvents lets the form repaint the bar and handle input between chunks,
                        // since the loop runs on the UI thread.
                        System.Windows.Forms.Application.DoEvents();
                        fileStream.Write(respBuffer, 0, bytesSize);
                        startPos += bytesSize;
                    }
                    dataStream.Close();
                    
                    fileStream.Close();
                    httpResponse.Close();
                    return true;
                }   
                else {
                    fileStream.Close();
                    httpResponse.Close();
                    return false;
                }
            }
            catch (System.Net.WebException e) {
                HS.Gui.MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.IO.IOException e) {
                HS.Gui.MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            catch (System.Exception e) {
                HS.Gui.MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            if (fileStream != null) {
                fileStream.Close();
            }
            if (httpResponse != null) {
                httpResponse.Close();
            }
            // Only the exception path reaches here: the error has been shown in a message box, any
            // opened streams are closed, and the shared state becomes Error.
            Support.UpdateInfo.State = ProgramState.Error;
            return false;
        }
        
        private void UpdateInfoBrowser_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
            // Once the browser has rendered its page, ResetText runs and then the localized info
            // title replaces the form caption.
            ResetText();
            this.Text = ApplicationTextManager.GetString("V.Support.Update.Info");
            this.PerformLayout();
        }
        
        protected override void OnHelpRequested(HelpEventArgs hevent) {
            // A help request opens the update topic in the application's help instead of the
            // default handling.
            HelpService.ShowHelp(LayoutService.ApplicationName, HelpService.CurrentHelpPath, "040.6 Update");
        }
    }
}
