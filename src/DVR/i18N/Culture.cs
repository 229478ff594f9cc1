using System.Globalization;

namespace DVR.i18N
{
	/// <summary>
	/// A language of the user interface
	/// </summary>
	public class Culture
	{
		private readonly CultureInfo _info;

		public Culture(CultureInfo info)
		{
			_info = info;
		}

		/// <summary>
		/// ISO 639-2 three-letter code of the language
		/// </summary>
		public string Iso3Lang
		{
			get { return _info.ThreeLetterISOLanguageName; }
		}
	}
}
