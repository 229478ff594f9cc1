/*
 * Aspect ratios for an image: square, 4:3 and 16:9, numbered 0 to 2.
 */
namespace TORBENIX.Projects.DiskMenus
{
    public enum ImageAspectRatio : int
    {
        AR_Square,
        AR_4_3,
        AR_16_9
    }
}
