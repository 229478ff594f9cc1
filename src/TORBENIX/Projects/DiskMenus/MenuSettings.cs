/*
 * The layout settings of a menu (DiskMenu.Settings): the disc it is made for and its grid.
 */
using TORBENIX.Gui;

namespace TORBENIX.Projects.DiskMenus
{
    public class MenuSettings
    {
        public DiskTypes DiskType { get; set; }

        public int ChaptersX { get; set; }

        public int ChaptersY { get; set; }
    }
}
