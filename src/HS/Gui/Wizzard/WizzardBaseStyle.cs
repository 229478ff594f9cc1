/*
 * Holds the font, colours, spacing, banner alignment and bar images that WizzardBaseForm copies
 * onto its controls when it loads. Colours default to system colours, so an unchanged style
 * follows the Windows theme.
 */
using System.Drawing;

namespace HS.Gui.Wizzard
{
    /// <summary>Font, colours and images a WizzardBaseForm applies to its header, holder and buttons.</summary>
    public class WizzardBaseStyle
    {
        /// <summary>
        /// Null leaves the form's font unchanged.
        /// </summary>
        public Font Font { get; set; }
        public Color BackgroundColor { get; set; } = SystemColors.Control;
        public Color BackgroundColorLight { get; set; } = SystemColors.Window;
        public Color BackgroundColorDark { get; set; } = SystemColors.ControlDark;
        public Color TitleColor { get; set; } = SystemColors.ControlText;
        public Color NextButtonColor { get; set; } = SystemColors.ControlText;
        public Color CancelButtonColor { get; set; } = SystemColors.ControlText;
        public Color FinishButtonColor { get; set; } = SystemColors.ControlText;
        public Color HelpButtonColor { get; set; } = SystemColors.ControlText;
        public Color BackButtonColor { get; set; } = SystemColors.ControlText;
        public Color ClickButtonColor { get; set; } = SystemColors.Highlight;
        public Color OptionButtonColor { get; set; } = SystemColors.ControlText;
        public Color InfoTitleColor { get; set; } = SystemColors.ControlText;
        public Color InfoBodyColor { get; set; } = SystemColors.ControlText;
        public Color InfoHeadingColor { get; set; } = SystemColors.ControlText;
        public Color HolderColor { get; set; } = SystemColors.Window;
        /// <summary>
        /// Applied as padding on all sides of the holder around its page.
        /// </summary>
        public int OutlineSpacing { get; set; }
        /// <summary>
        /// Applied as padding on all sides of the banner image.
        /// </summary>
        public int ImagePadding { get; set; }
        /// <summary>
        /// Read only with OverrideBannerPosition: center fills the header, left docks left, and
        /// anything else docks right.
        /// </summary>
        public WizzardImageAlign BannerAlign { get; set; } = WizzardImageAlign.AlignRight;
        /// <summary>
        /// Null hides the left bar; otherwise its width offsets the holder. With
        /// OverrideBannerImage it also becomes the banner image.
        /// </summary>
        public Bitmap LeftBarBitmap { get; set; }
        /// <summary>
        /// Null hides the bottom bar; otherwise it is stretched into a 2-pixel line above the
        /// buttons.
        /// </summary>
        public Bitmap BottomBarBitmap { get; set; }
    }
}
