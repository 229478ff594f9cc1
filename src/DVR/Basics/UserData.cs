using System;
using System.IO;

namespace DVR.Basics
{
	/// <summary>
	/// Folders of the user's own program data
	/// </summary>
	public static class UserData
	{
		/// <summary>
		/// Gets (and creates) a folder below the user's program data folder
		/// </summary>
		/// <param name="subFolder">Name of the folder</param>
		/// <returns>The folder's path, ending with a directory separator</returns>
		public static string GetUserDirectory(string subFolder)
		{
			string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TORBENIX", subFolder);
			Directory.CreateDirectory(dir);
			return dir + Path.DirectorySeparatorChar;
		}
	}
}
