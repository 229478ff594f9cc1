/*
 * What a project's titles go through the MPEG-2 coders for (Project.Mpeg2Coder): the video alone,
 * the audio streams kept as recorded, or both, the audio coded as well (AC-3 at the DVD rate).
 */
namespace TORBENIX.Projects.ProjectConfiguration
{
    public enum Mpeg2Coders
    {
        Video,
        Both
    }
}
