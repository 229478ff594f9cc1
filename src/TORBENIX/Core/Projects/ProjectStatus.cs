namespace TORBENIX.Core.Projects
{
    /// <summary>The state of a project's execution (authoring, burning).</summary>
    public class ProjectStatus
    {
        public string Name { get; set; } = "";

        /// <summary>Collects the state of the execution into the support data (the sending flow's).</summary>
        public void CollectStatus()
        {
        }
    }
}
