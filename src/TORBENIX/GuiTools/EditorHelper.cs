using System.Collections.Generic;
using System.IO;
using DVR.Basics;

namespace TORBENIX.GuiTools
{
    /// <summary>Where the editor's logs are.</summary>
    public class EditorHelper
    {
        public string LogFilePath => UserData.GetUserDirectory("Log").TrimEnd('/', '\\');

        /// <summary>Names of the log files (in LogFilePath).</summary>
        public IEnumerable<string> LogFiles
        {
            get
            {
                foreach (string file in Directory.GetFiles(LogFilePath))
                    yield return Path.GetFileName(file);
            }
        }
    }
}
