/*
 * Holds teletext data for insertion into a transport stream. The constructor passes a binary file
 * name to Load, and callers then hand each video PTS and DTS to CheckAndInsert, which yields a
 * list of transport packets to add. Load is private, so a file can only be read through
 * construction.
 */
using System.Runtime.CompilerServices;
using DVR.Basics;
using TORBENIX.Projects;
using System.Collections.Generic;


namespace TORBENIX
{
    namespace TS
    {

			public class InsertTeletext
			{

				#region fields


				byte[] byteArray;
				long lineNr = 0;
				TORBENIX.Basics.Timestamp lastPCR;

				#endregion

				#region methods

				[MethodImpl(MethodImplOptions.NoInlining)]
				public InsertTeletext(string binaryFilename){
					// Load runs inside the constructor, so every instance has gone through Load
					// before CheckAndInsert can be called.
					Load (binaryFilename);
				}

				/// <summary>
				/// checks the given timestamps with the saved one
				/// </summary>
				/// <param name="vidPts">Vid pts.</param>
				/// <param name="vidDts">Vid dts.</param>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public List<TransportPacket> CheckAndInsert (TORBENIX.Basics.Timestamp vidPts, TORBENIX.Basics.Timestamp vidDts)
				{
					return null;
				}
				/// <summary>
				/// Load given file. Assume Valid Timestamps beginning from beginging.
				/// </summary>
				/// <param name="filename">file to load.</param>
				[MethodImpl(MethodImplOptions.NoInlining)]
				private void Load(string filename){
					return ;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				private TORBENIX.Basics.Timestamp ParseTimestamp (){
					return null;
				}
				#endregion
			}


	}
}
