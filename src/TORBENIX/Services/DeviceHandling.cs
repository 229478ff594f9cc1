using System.Text.RegularExpressions;

namespace TORBENIX.Services
{
	/// <summary>
	/// How the recordings of a device are transferred and how its time lists (TOC) are read
	/// </summary>
	public class DeviceHandling
	{
		/// <summary>
		/// Ways to transfer the recordings
		/// </summary>
		public enum TransferTechnics
		{
			HS_TS
		}

		public string Name;
		public TransferTechnics TransferTechnic;
		public bool IsHidden;
		public string Instructions;
		public bool CreateFilesWithDataOfEveryTimeRange;

		/// <summary>
		/// Marks a new time list entry; with IgnoreClockTime only the line without its time is compared
		/// </summary>
		public Regex NewTOC_MarkerRegex;
		public bool NewTOC_MarkerRegex_IgnoreClockTime;
		public Regex ChapterMarkerRegex;
		public Regex CommentRegex;
		public string ScriptForConvertingHumanReadableTimesToSeconds;
		public bool PutExtraSekAtLineStart;
		public bool PutExtraSekAtLineEnd;
		public bool RemoveLeadingZeroFromHours;
		public bool RemoveLeadingZeroFromMinutes;
		public bool RemoveLeadingZeroFromSeconds;
		public bool EofChar;
		public bool LatinEncoding;
		public bool UnicodeEncoding;
		public bool AnsiEncoding;
		public bool OemEncoding;
		public bool Utf8_8bitEncoding;
		public string AutoTranslateExtrasUser;
		public string AutoTranslateExtrasPassword;

		public DeviceHandling(string name)
		{
			Name = name;
		}
	}
}
