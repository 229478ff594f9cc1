/*
 * The sort field and order of a project's recordings.
 */
using System.Windows.Forms;
using DVR.Basics;

namespace TORBENIX.Projects
{
    public class OutputProfile
    {
        public RecordingOutputFields SortField { get; set; }

        public SortOrder SortOrder { get; set; } = SortOrder.Ascending;
    }
}
