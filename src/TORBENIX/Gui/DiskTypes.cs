/*
 * The disc a menu layout is made for: a DVD-5 menu background is rendered as .mpg, the others as .vob
 * (LayoutManager.SetLayoutToMenu).
 */
namespace TORBENIX.Gui
{
    public enum DiskTypes
    {
        Dvd5,
        Dvd9
    }
}
