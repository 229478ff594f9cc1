/*
 * Picture size in pixels, XML-serialisable.
 */
namespace TORBENIX.Basics
{
    public class Resolution
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor; it then fills Width and Height
        /// itself.
        /// </summary>
        public Resolution() { }

        public Resolution(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// For example 720 by 576 gives "720x576".
        /// </summary>
        public override string ToString() => Width + "x" + Height;
    }
}
