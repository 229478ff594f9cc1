using System.Drawing;

namespace TORBENIX.GuiTools
{
    public static class VRImages
    {
        /// <summary>The editor's image of the name (SupportRequest2 to SupportRequest5: the steps of a request): a blank placeholder.</summary>
        public static Image GetImage(string name)
        {
            return new Bitmap(Support.Properties.Resources.SupportRequest);
        }
    }
}
