/*
 * The kinds of file the open dialog of DocumentManager offers.
 */
namespace DVR.Basics
{
    public enum FileFormats
    {
        Recordings
    }
}
