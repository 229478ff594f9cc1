using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using TORBENIX.Projects.DiskMenus;


namespace TORBENIX.Authoring
{
    /// <summary>
    /// All members are static, so s_styleFilename is one value shared by every caller in the
    /// process.
    /// </summary>
    public class StyleManager
    {
        static string s_styleFilename;

        /// <summary>
        /// A style file is XML, one element whose attributes give the menu's FocusColor, the text
        /// elements' Font, TextColor and BackColor (each as the invariant text of its type
        /// converter, as in the menu XML) and the BackgroundImage file, beside the style.
        /// </summary>
        const string Extension = ".style";

        /// <summary>
        /// The style that ships with the program, in its folder Styles.
        /// </summary>
        public static string DefaultStyle
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Styles", "Default" + Extension); }
        }

        static string AddExtensionToFilename(string filename)
        {
            return filename.EndsWith(Extension, StringComparison.OrdinalIgnoreCase) ? filename : filename + Extension;
        }

        public static void ApplyToMenu(string style, DiskMenu menu)
        {
            ApplyToMenu(style, menu, true);
        }

        /// <summary>
        /// Gives the menu the style's focus colour, and its font and colours to every text element,
        /// button and label of its pages; with changeBgImage also the style's background image.
        /// </summary>
        public static void ApplyToMenu(string style, DiskMenu menu, bool changeBgImage)
        {
            style = AddExtensionToFilename(style);
            using (XmlReader reader = XmlReader.Create(style))
            {
                reader.MoveToContent();
                menu.FocusColor = DiskMenu.ReadValue(reader, "FocusColor", menu.FocusColor);
                foreach (TextElement text in menu.Elements.OfType<TextElement>().Concat(menu.MenuList.SelectMany(page => page.TrackList).SelectMany(track => new[] { track, track.DldMenuTrack })).Where(text => text != null))
                {
                    text.Font = DiskMenu.ReadValue(reader, "Font", text.Font);
                    text.TextColor = DiskMenu.ReadValue(reader, "TextColor", text.TextColor);
                    text.BackColor = DiskMenu.ReadValue(reader, "BackColor", text.BackColor);
                }
                string background = reader.GetAttribute("BackgroundImage");
                if (changeBgImage && background != null)
                    menu.BackgroundImage = DiskMenu.LoadImage(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(style)), background));
            }
            s_styleFilename = style;
        }

        /// <summary>
        /// Keeps the menu's background image unless the variant without it is called.
        /// </summary>
        public static void ApplyLastStyleToMenu(DiskMenu menu)
        {
            ApplyToMenu(s_styleFilename, menu, true);
        }

        public static void ApplyLastStyleToMenuWithoutBgImage(DiskMenu menu)
        {
            ApplyToMenu(s_styleFilename, menu, false);
        }
    }
}
