/*
 * How a project's menu preview window (PreviewMenu) shows.
 */
namespace TORBENIX.Projects
{
    public class PreviewOptions
    {
        /// <summary>The preview stays above the other windows.</summary>
        public bool AlwaysOnTop { get; set; }
    }
}
