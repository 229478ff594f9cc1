using System;

namespace TORBENIX
{
	namespace TS
	{
		/// <summary>
		///  Stream Type defines from the MPEG- Standard.
		/// </summary>
		public struct StreamType
		{
			// only values that should be changed, reserved are consumed
			// MPEG-2 video stream
			// MPEG-1 audio stream
			// MPEG-2 audio stream
			// ITU T Rec H
			// MPEG-1 video stream

			//program_stream_map
			public const byte program_stream_map = 188; 
			//private_stream_1
		    public const byte private_stream_1 = 189;
			//padding_stream 
			public const byte padding_stream = 190;
			// private_stream_2 
			public const byte private_stream_2 = 191;
			//44.. or 41 missing	
			//ECM_stream
			public const byte ECM_stream = 240;
			// EMM_stream
			public const byte EMM_stream = 241;
			// DSMCC_stream
			public const byte DSMCC_stream = 242;
			// ITU_T_Rec_H_222_1_typeE
			public const byte ITU_T_Rec_H_222_1_type_E = 248;
			// program_stream_directory 
			public const byte program_stream_directory = 255;
			// blu-ray audio stream 0x80-0x87
			public const byte blu_ray_audio_stream = 253;
			// reserved 240-255
		}
	}
              
 }
