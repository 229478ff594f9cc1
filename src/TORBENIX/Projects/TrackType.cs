/*
 * Codes for the kinds of stream a track holds; the values are explicit, with 3 unused, DtsAudio
 * equal to 13 and BluRaySubtitle equal to 99.
 */
namespace TORBENIX.Projects
{
    public enum TrackType
    {
        Unknown      = 0x0000,
        H264Video    = 0x0001,
        MpegVideo    = 0x0002,
        MpegAudio    = 0x0004,
        Ac3Audio     = 0x0005,
        PAT          = 0x0006,
        PMT          = 0x0007,
        PCR          = 0x0008,
        Teletext     = 0x0009,
        DvbSubtitle  = 0x000A,
        Radio        = 0x000B,
        AacAudio     = 0x000C,
        DtsAudio     = 0x0000D,
        BluRaySubtitle = 0x0063
    }
}
