/*
 * Options of a project that new recordings take over (ProjectManager.CreateVideoTrack).
 */
namespace TORBENIX.Projects
{
    public class ProjectSettings
    {
        public bool OptionChapterNavigation { get; set; }

        public bool OptionAudio { get; set; }
    }
}
