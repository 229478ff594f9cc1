/*
 * What a menu layout lays out (DiskMenu.SetLayout): a grid of chapter buttons.
 */
namespace TORBENIX.Projects.DiskMenus
{
    public enum LayoutType
    {
        Chapters
    }
}
