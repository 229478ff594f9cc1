/*
 * How a project uses its disc (ProgramSetting.CurrentUsage).
 */
namespace TORBENIX.Projects.DiskConfiguration
{
    public class DiskUsage
    {
        /// <summary>Names of the recordings that need a best-fit bitrate to go on the disc.</summary>
        public string[] BestFitTracks { get; set; } = new string[0];
    }
}
