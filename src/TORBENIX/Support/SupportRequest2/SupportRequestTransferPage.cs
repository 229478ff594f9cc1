/*
 * Sends the collected support request when the page is entered, then routes the wizard by what the
 * request holds. OnEnterPage listens to SupportHelper.Progress while UploadRequest runs; that call
 * creates or updates the request through SupportHelper and then uploads its files as the bar
 * follows the progress events. After a successful upload, a request without user data goes to a
 * message-only page, one without a project goes to a finish page, and any other goes to the next
 * page. After a failure a link appears that routes the same way. SendMessageAndSaveRequest builds
 * an e-mail and an XML record from the same SupportInfo.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using HS.Gui;
using HS.Gui.Wizzard;
using HS.Tools;
using TORBENIX.Support.SupportRequest;

namespace TORBENIX.Support.SupportRequest2 {

    public class SupportRequestTransferPage : SupportRequestPage {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ProgressBar UploadProgressBar;
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.PictureBox ImageLeft;
        private System.Windows.Forms.LinkLabel linkSendMsgFaild;

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportRequestTransferPage));
            this.UploadProgressBar = new System.Windows.Forms.ProgressBar();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.ImageLeft = new System.Windows.Forms.PictureBox();
            this.linkSendMsgFaild = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).BeginInit();
            this.SuspendLayout();
            // 
            // UploadProgressBar
            // 
            this.UploadProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            resources.ApplyResources(this.UploadProgressBar, "UploadProgressBar");
            this.UploadProgressBar.Name = "UploadProgressBar";
            this.UploadProgressBar.Value = 20;
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DescriptionLabel.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.DescriptionLabel, "DescriptionLabel");
            this.DescriptionLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.DescriptionLabel.Name = "DescriptionLabel";
            // 
            // ImageLeft
            // 
            this.ImageLeft.Image = global::TORBENIX.TORBENIXResources.ImageManager.GetImage("Gui/Dialogs.WizzardWatermark");
            resources.ApplyResources(this.ImageLeft, "ImageLeft");
            this.ImageLeft.Name = "ImageLeft";
            this.ImageLeft.TabStop = false;
            // 
            // linkSendMsgFaild
            // 
            resources.ApplyResources(this.linkSendMsgFaild, "linkSendMsgFaild");
            this.linkSendMsgFaild.BackColor = System.Drawing.SystemColors.Window;
            this.linkSendMsgFaild.Name = "linkSendMsgFaild";
            this.linkSendMsgFaild.TabStop = true;
            this.linkSendMsgFaild.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSendMsgFaild_LinkClicked);
            // 
            // SupportRequestTransferPage
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.linkSendMsgFaild);
            this.Controls.Add(this.ImageLeft);
            this.Controls.Add(this.UploadProgressBar);
            this.Controls.Add(this.DescriptionLabel);
            resources.ApplyResources(this, "$this");
            this.Name = "SupportRequestTransferPage";
            ((System.ComponentModel.ISupportInitialize)(this.ImageLeft)).EndInit();
            this.ResumeLayout(false);

        }

        public SupportRequestTransferPage() {
            this.InitializeComponent();
        }

        
        public override string TitleToken {
            get {
                return ApplicationTextManager.GetString("V.Support.Request.Page.Transfer.Title");
            }
        }

        public override string InfoToken {
            get {
                return ApplicationTextManager.GetString("V.Support.Request.Page.Transfer.Info");
            }
        }
        
        
        public override void OnEnterPage() {
            linkSendMsgFaild.Visible = false;
            
            // Attached only around the upload and removed right after, so entering the page again
            // does not stack a second handler on the same event.
            SupportHelper.Progress += OnSupportHelper_Progress;
            bool result = this.UploadRequest();
            SupportHelper.Progress -= OnSupportHelper_Progress;

            if (result == true) {
                // The two flags pick the next step: no user data leads to a message-only page and
                // no project to a finish page, each added to the form and selected; only when both
                // are present does the wizard simply move on.
                if (!SupportInfo.IsUserAdded) {
                    SupportRequestMsgOnly page = new SupportRequestMsgOnly();
                    ((SupportForm) base.ParentForm).AddPage(page);
                    ((SupportForm) base.ParentForm).SelectedPage = page;
                }
                else if (!SupportInfo.IsProjectAdded) {
                    SupportRequestMsgFinish page = new SupportRequestMsgFinish();
                    ((SupportForm) base.ParentForm).AddPage(page);
                    ((SupportForm) base.ParentForm).SelectedPage = page;
                }
                else
                    ((WizzardForm) ParentForm).ShowNextPage();
            } else {
                // A failed upload keeps the user here; the link offers the same routing as
                // success, through linkSendMsgFaild_LinkClicked.
                linkSendMsgFaild.Visible = true;
            }
        }

        public override bool OnCancelPage() {
            return false;
        }


        private bool UploadRequest() {
            // A RequestId above zero marks a request already created, so its data is updated;
            // otherwise it is added, and a failed add shows SupportHelper.LastError and returns
            // false before any file is sent.
            if (SupportHelper.RequestId > 0) {
                SupportHelper.UpdateRequestFromInfo(SupportInfo);
            }
            else {
                if (SupportHelper.AddRequestFromInfo(SupportInfo) == false) {
                    ShowError(SupportHelper.LastError);
                    return false;
                }
            }
      
            DescriptionLabel.Text = ApplicationTextManager.GetString("V.Support.Request.Page.Transfer.Start");
            // The bar starts from zero for the file upload; OnSupportHelper_Progress moves it from
            // here.
            UploadProgressBar.Value = 0;
            
            // A failed file upload switches the label to the stop text and shows the helper's
            // LastError; the caller then reveals the link.
            if (SupportHelper.UpdateFilesFromInfo(SupportInfo) == false) {
                DescriptionLabel.Text = ApplicationTextManager.GetString("V.Support.Request.Page.Transfer.Stop");
				ShowError(SupportHelper.LastError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Progress arrives while UploadRequest is still running inside OnEnterPage, so Refresh
        /// repaints the page at once instead of after the upload returns; a value outside the bar's
        /// Minimum to Maximum would throw.
        /// </summary>
        private void OnSupportHelper_Progress(object sender, int progress) {
            this.UploadProgressBar.Value = progress;
            this.Refresh();
        }

        /// <summary>
        /// Sends the request as an HTML mail from the customer's address, with customer and subject
        /// as the mail subject, then builds an XML record of it in memory; an IOException while
        /// sending shows an error and skips the record.
        /// </summary>
        private void SendMessageAndSaveRequest() {
            string To1 = "Product Support <support@support-desk.example>";
            string To2 = "Forum Support <forums@support-desk.example>";
            HS.Communication.EMail mail = new HS.Communication.EMail();

            mail.From = "User <"+this.SupportInfo.CustomerEmail+">";
            mail.To = To1 + "," + To2;
            mail.Customer = TORBENIX.Support.UserInfo.Username;
            mail.Subject = this.SupportInfo.Customer + ": " + this.SupportInfo.Subject;
            mail.Mail += this.SupportInfo.CreateHTMLMail(true);
			try {
				mail.Send();
			}
			catch (System.IO.IOException) {
				this.ShowError("Message nicht übertragen!\r\nKeine DSL Verbindung vorhanden.");
				return;
			}

			//Save
            XmlDocument doc = new XmlDocument();
            // The record's root is a Support element carrying request id, user id, language id and
            // creation time as attributes, followed by Products, Causes, Entry, Customer and
            // Subject children.
            XmlNode node = doc.CreateNode(XmlNodeType.Element, string.Empty, "Support", string.Empty);
            
            XmlAttribute attr = doc.CreateAttribute("id");
            attr.Value = this.SupportInfo.RequestId.ToString();
            node.Attributes.Append(attr);
            
            attr = doc.CreateAttribute("userid");
            attr.Value = this.SupportInfo.UserID.ToString();
            node.Attributes.Append(attr);
            
            attr = doc.CreateAttribute("language");
            attr.Value = this.SupportInfo.LanguageID.ToString();
            node.Attributes.Append(attr);
            
            attr = doc.CreateAttribute("created");
            attr.Value = DateTime.Now.ToString();
            node.Attributes.Append(attr);
            
            doc.AppendChild(node);

            XmlNode nodeEntry = doc.SelectSingleNode("Support");
            XmlNode nodeEntryChild;

            nodeEntryChild = doc.CreateNode(XmlNodeType.Element, string.Empty, "Products", string.Empty);
            nodeEntry.AppendChild(nodeEntryChild);
            // Each product becomes a Product element with its key as productid and the pair's
            // value as text; an empty dictionary leaves an empty Products element. Causes follow
            // the same pattern with causeid.
            foreach (System.Collections.Generic.KeyValuePair<int, string> pair in this.SupportInfo.Products) {
                XmlAttribute productIDAttr;
                XmlNode productNode;

                productNode = doc.CreateNode(XmlNodeType.Element, string.Empty, "Product", string.Empty);

                productIDAttr = doc.CreateAttribute("productid");
                productIDAttr.Value = pair.Key.ToString();
                productNode.Attributes.Append(productIDAttr);

                productNode.InnerText = pair.Value.ToString();
                nodeEntryChild.AppendChild(productNode);
            }

            nodeEntryChild = doc.CreateNode(XmlNodeType.Element, string.Empty, "Causes", string.Empty);
            nodeEntry.AppendChild(nodeEntryChild);
            foreach (System.Collections.Generic.KeyValuePair<int, string> pair in this.SupportInfo.SelectedCauses) {
                XmlAttribute causeIDAttr;
                XmlNode causeNode;

                causeNode = doc.CreateNode(XmlNodeType.Element, string.Empty, "Cause", string.Empty);

                causeIDAttr = doc.CreateAttribute("causeid");
                causeIDAttr.Value = pair.Key.ToString();
                causeNode.Attributes.Append(causeIDAttr);

                causeNode.InnerText = pair.Value.ToString();
                nodeEntryChild.AppendChild(causeNode);
            }

            nodeEntryChild = doc.CreateNode(XmlNodeType.Element, string.Empty, "Entry", string.Empty);
            nodeEntry.AppendChild(nodeEntryChild);
            nodeEntryChild.InnerText = this.SupportInfo.Comment;

            nodeEntryChild = doc.CreateNode(XmlNodeType.Element, string.Empty, "Customer", string.Empty);
            nodeEntry.AppendChild(nodeEntryChild);
            // Customer joins user name, application name, version string and the two licence lines
            // with a comma and space.
            nodeEntryChild.InnerText = UserInfo.Username + ", " + HS.Tools.ApplicationInfo.ApplicationName + ", " + HS.Tools.ApplicationInfo.GetVersionString() + ", " + HS.Tools.ApplicationInfo.LicensedTo1 + ", " + HS.Tools.ApplicationInfo.LicensedTo2;

            nodeEntryChild = doc.CreateNode(XmlNodeType.Element, string.Empty, "Subject", string.Empty);
            nodeEntry.AppendChild(nodeEntryChild);
            nodeEntryChild.InnerText = this.SupportInfo.Subject;
        }
        
		private void linkSendMsgFaild_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            // Same routing as a successful upload in OnEnterPage, so the user can carry on even
            // though the transfer failed.
            if (!SupportInfo.IsUserAdded) {
                SupportRequestMsgOnly page = new SupportRequestMsgOnly();
                ((SupportForm)base.ParentForm).AddPage(page);
                ((SupportForm)base.ParentForm).SelectedPage = page;
            }
            else if (!SupportInfo.IsProjectAdded) {
                SupportRequestMsgFinish page = new SupportRequestMsgFinish();
                ((SupportForm)base.ParentForm).AddPage(page);
                ((SupportForm)base.ParentForm).SelectedPage = page;
            }
            else
                ((WizzardForm)ParentForm).ShowNextPage();
		}
    }
}
