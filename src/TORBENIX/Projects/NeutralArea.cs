/*
 * A stretch of a recording that is kept: from the end of one cut to the start of the next or to
 * the recording's end (NeutralAreaList.GetReversedCutList).
 */
namespace TORBENIX.Projects
{
    public class NeutralArea : BaseArea
    {
    }
}
