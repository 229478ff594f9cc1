/*
 * PMT is one PAT entry, a program number with its PMT PID; PMT_Stream is one elementary stream
 * entry of a PMT.
 */
using DVR.Basics;
using TORBENIX.Projects;

namespace TORBENIX
{
	namespace TS
	{
			/// <summary>
			/// Program map table entry of the PAT
			/// </summary>
			public struct PMT
			{
				public long PID;
				public long Program_Number;
			}

			/// <summary>
			/// Elementary stream entry of a PMT
			/// </summary>
			public struct PMT_Stream
			{
				public int stream_type;
				public int elementary_PID;
				/// <summary>
				/// A 12-bit count of the descriptor bytes that follow this stream entry.
				/// </summary>
				public int ES_info_length;
				public LanguageDescriptor descriptor;
			}
	}
}
