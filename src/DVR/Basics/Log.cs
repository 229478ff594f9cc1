using System;
using System.IO;

namespace DVR.Basics
{
	/// <summary>
	/// The program's log file in the user's program data folder
	/// </summary>
	public static class Log
	{
		private static readonly object _sync = new object();

		/// <summary>
		/// Appends an exception with the time to the log
		/// </summary>
		public static void Write(Exception ex)
		{
			lock (_sync)
				File.AppendAllText(UserData.GetUserDirectory("Log") + "TORBENIX.log", DateTime.Now.ToString("s") + " " + ex + Environment.NewLine);
		}
	}
}
