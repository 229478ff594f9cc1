/*
 * The H.264 Annex B NAL unit parser that CheckNalWrapper and CheckNalWrapper2 hold. Declared here
 * so the part builds; its parsing is written with the frame checkers (issue P05).
 */
namespace TORBENIX.TS
{
    public class CheckNAL
    {
    }
}
