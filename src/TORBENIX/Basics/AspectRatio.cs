/*
 * Display aspect ratio of a picture; the values are MPEG-2's aspect_ratio_information codes.
 */
namespace TORBENIX.Basics
{
    public enum AspectRatio
    {
        Unknown = 0,
        Ar1x1 = 1,
        Ar4x3 = 2,
        Ar16x9 = 3,
        Ar221x100 = 4
    }
}
