/*
 * Names the four values of the 2-bit adaptation field control in a transport packet header, the
 * values TransportPacket.AdaptationFieldControl returns.
 */
namespace TORBENIX
{
	namespace TS
	{
    /// <summary>
    /// Optional field of TransportPackage
    /// </summary>
		public struct AdaptationField
		{
			public const int Reserved = 0;
			public const int payload_only = 1;
			public const int Adaptation_field_only = 2;
			public const int Adaptation_field_payload = 3;
    }
	}	
}
