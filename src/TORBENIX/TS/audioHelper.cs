/*
 * Enumerations for audio handling: a PES timestamp checking mode, plus AAC type and profile codes
 * that share 99 as their _None value.
 */
namespace TORBENIX
{
	namespace TS
	{
			public enum AudioPesMode
			{
				NOT_CHECKED,
				STRICT_PTS,
				RELAXE_PTS
			};

			
			public enum AacTypes
			{
				MPEG4_AAC,
				MPEG2_AAC,
				MPEG4_HE_AAC,	
				// add new audio formats here
				_None = 99
			};
			
			public enum AacProfiles
			{
				Main,
				Low,
				SSR,
				LTP,
				/// <summary>
				/// Set to 50 so it stays apart from Main through LTP, which take 0 to 3.
				/// </summary>
				HE_AAC = 50,
				// add new other profiles here
				_None = 99
			};
	}
}
