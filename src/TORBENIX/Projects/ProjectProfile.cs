/*
 * The output profile of a project: how its recordings are ordered (ProjectManager.SortRecordings).
 */
namespace TORBENIX.Projects
{
    public class ProjectProfile
    {
        public OutputProfile OutputProfile { get; set; } = new OutputProfile();
    }
}
