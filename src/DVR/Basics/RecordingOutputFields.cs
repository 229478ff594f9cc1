/*
 * The field by which the recordings of a project are sorted (the output profile's SortField).
 */
namespace DVR.Basics
{
    public enum RecordingOutputFields
    {
        FileName,
        Mapping,
        Name,
        PlaylistNumber,
        DateTime
    }
}
