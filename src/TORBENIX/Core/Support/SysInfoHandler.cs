/*
 * Holds system information located in the user's SysInfo folder, set once per handler.
 */
using System.IO;
using DVR.Basics;

namespace TORBENIX.Core.Support
{
    public class SysInfoHandler
    {
        public SysInfo Info { get; } = new SysInfo { Directory = new DirectoryInfo(UserData.GetUserDirectory("SysInfo")) };
    }
}
