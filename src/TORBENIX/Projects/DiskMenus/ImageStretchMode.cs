/*
 * Modes for fitting an image: Stretch, FitAll and FillBounds, numbered 0 to 2.
 */
namespace TORBENIX.Projects.DiskMenus
{
    public enum ImageStretchMode : int
    {
        Stretch,
        FitAll,
        FillBounds
    }
}
