using System.Globalization;
using System.Resources;

namespace DVR.i18N
{
	/// <summary>
	/// Texts of the user interface in the user's language (Language.resx beside this file)
	/// </summary>
	public static class Language
	{
		private static readonly ResourceManager _words = new ResourceManager(typeof(Language));

		/// <summary>
		/// The language of the user interface
		/// </summary>
		public static Culture CurrentCulture
		{
			get { return new Culture(CultureInfo.CurrentUICulture); }
		}

		/// <summary>
		/// Gets the text of a key
		/// </summary>
		public static string GetWord(string key)
		{
			return _words.GetString(key);
		}
	}
}
