using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DVR.Function;
using DVR.Basics;
using TORBENIX.Projects;
using DVR.Conversion;
using DVR.Basics.FileSystems;

namespace TORBENIX.Authoring
{
    public partial class PreviewMenu : Form
    {
        public PreviewMenu(string filename,bool widescrren){
            _previewPath=filename;
        InitializeComponent();
        Name = "DVR-MS " + MediaInfo.MPreviewMenuExtension + " Previewer" + " / Filename:" + Path.GetFileName(filename); ;
        // Width follows the aspect ratio, 480 for 16:9 and 360 otherwise, with a fixed height of
        // 480. The widescrren parameter is not read.
        this.ClientSize = new Size((ProjectManager.MWideScreen == Gui.AspectRatios.Ar16x9) ? 480 : 360, 480);

        this.TopMost = (ProjectManager.CurrentProject.PreviewOptions.AlwaysOnTop);
        // The border style depends on the TopMost setting read from the project preview options.
        this.FormBorderStyle = (this.TopMost) ? (FormBorderStyle.FixedDialog) : (FormBorderStyle.FixedSingle);
        }
   
    }
}
