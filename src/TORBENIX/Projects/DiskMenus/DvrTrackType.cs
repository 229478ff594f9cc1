/*
 * The part a DiskTrack plays on a menu page: a title or chapter button, a navigation button that
 * jumps to a frame (First), or a label (Dld).
 */
namespace TORBENIX.Projects.DiskMenus
{
    public enum DvrTrackType
    {
        Track,
        First,
        Dld
    }
}
