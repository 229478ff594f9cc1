/*
 * A project's program settings, kept as XML beside the project (<BaseFolder>\<Name>.xml): the
 * recordings whose bitrate must be fitted to the disc. A missing file gives the defaults.
 */
using System.IO;

namespace TORBENIX.Projects.DiskConfiguration
{
    public class ProgramSetting
    {
        public DiskUsage CurrentUsage { get; set; } = new DiskUsage();

        public static ProgramSetting Loadfrom(string xmlPath)
        {
            return File.Exists(xmlPath) ? (ProgramSetting)DVR.Basics.XmlSerializer.LoadData(xmlPath, typeof(ProgramSetting), null) : new ProgramSetting();
        }
    }
}
