/*
 * Pictures resized for menus.
 */
using System.Drawing;

namespace DVR.Conversion
{
    public static class ResolutionChanger
    {
        /// <summary>The picture in the file, stretched to size.</summary>
        public static Image CreateResizedImage(string imagePath, Size size)
        {
            using (Image image = Image.FromFile(imagePath))
                return new Bitmap(image, size);
        }
    }
}
