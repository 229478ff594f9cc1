using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

namespace TORBENIX.Core.Support
{
    public class ScreenshotHandler
    {
        /// <summary>Takes a picture of the main window's screen into Screenshot.Path (the icon marks nothing here).</summary>
        public void Create(Assembly assembly, string iconPath)
        {
            using (Bitmap picture = XMenu2.XMenu.TakeScreenshot())
                picture.Save(Screenshot.Path, ImageFormat.Png);
        }
    }
}
