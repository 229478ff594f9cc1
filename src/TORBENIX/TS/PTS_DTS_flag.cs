/*
 * Names the 2-bit PTS_DTS_flags values of a PES header: 2 means only a PTS follows, 3 both PTS and
 * DTS, and 1 is forbidden by MPEG-2 systems.
 */
using DVR.Basics;

namespace TORBENIX
{
	namespace TS
	{
			/// <summary>
			/// PTS_DTS_FLAG Field in a PES_HEADER in an Transport Packet
			/// </summary>
			public struct PTS_DTS_flag
			{
				public const int no_PTS_or_DTS = 0;
				public const int PTS_DTS_flag_forbidden = 1;
				public const int PTS = 2;
				public const int PTS_and_DTS = 3;
			}
	}
}
