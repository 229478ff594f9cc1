using System.IO;

namespace DVR.Classes
{
    public static class Network
    {
        /// <summary>True when the share's path can be reached (a share is reached as a mounted folder).</summary>
        public static bool ConnectToUNC(string path, string user, string password)
        {
            return Directory.Exists(path);
        }
    }
}
