using DVR.Classes;

namespace HS.Services
{
    public static class Log
    {
        /// <summary>Writes the message to the error log.</summary>
        public static void Error(string message)
        {
            NamedLog.Write(TORBENIX.Base.Config.ErrorLog, message);
        }
    }
}
