using System.Drawing;

namespace TORBENIX.TORBENIXResources
{
    public static class ImageManager
    {
        /// <summary>The image of the name: a blank placeholder (the program ships no art for these).</summary>
        public static Image GetImage(string name)
        {
            return new Bitmap(Support.Properties.Resources.WizzardLeft);
        }
    }
}
