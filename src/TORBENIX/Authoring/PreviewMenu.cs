using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using DVR.Function;
using DVR.Basics;
using TORBENIX.Projects;
using DVR.Conversion;

namespace TORBENIX.Authoring
{
    public partial class PreviewMenu : Form
    {
        public PreviewMenu(string filename,bool widescreen){
            _previewPath=filename;
        InitializeComponent();
        Text = "DVR-MS " + MediaInfo.MPreviewMenuExtension + " Previewer" + " / Filename:" + Path.GetFileName(filename);
        // Width follows the aspect ratio (widescreen), 480 for 16:9 and 360 otherwise, with a fixed
        // height of 480.
        this.ClientSize = new Size(widescreen ? 480 : 360, 480);

        this.TopMost = (ProjectManager.Current.PreviewOptions.AlwaysOnTop);
        // The border style depends on the TopMost setting read from the project preview options.
        this.FormBorderStyle = (this.TopMost) ? (FormBorderStyle.FixedDialog) : (FormBorderStyle.FixedSingle);
        }

        // the file's first frame through ffmpeg (a picture is its own), shown once it is there
        void PreviewMenu_Shown(object sender, EventArgs e)
        {
            new Thread(() =>
            {
                Image image = null;
                string frame = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
                try
                {
                    VideoManager.Ffmpeg("-i \"" + VideoManager.Native(_previewPath) + "\" -frames:v 1 \"" + frame + "\"");
                    using (Image file = Image.FromFile(frame))
                        image = new Bitmap(file);
                    File.Delete(frame);
                }
                catch (Exception) { } // nothing to show
                BeginInvoke(new Action(() =>
                {
                    picture.Image = image;
                    mAllowClose = true;
                }));
            }) { IsBackground = true }.Start();
        }

        // closes once the preview is shown
        void PreviewMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !mAllowClose;
        }
    }
}
