/*
 * Reads a program map table section from a byte array, starting at a given offset, inside its
 * constructor. It then exposes the section header fields, the program-level descriptor and a
 * dictionary of elementary stream entries keyed by a long. The private fields follow the PMT
 * section syntax in order, each noted with its bit width.
 */
using System;
using System.Runtime.CompilerServices;
using DVR.Basics;
using TORBENIX.Projects;
using System.Collections.Generic;

namespace TORBENIX
{
	namespace TS
	{
			public class PmtParser
			{
        #region constants
        const int offsetSection_length = 2;
        #endregion

        #region privaite member variables

        // Table ID 8
        private int table_id;

        //Section_syntax_indicator 1	
        private bool Section_syntax_indicator;

        //Section_length 12 bslbf
        private int section_length;

        // Program number 16  uimsbf
        private int program_number;

        //PCR_PID Character 
        private long pcr_PID;

        //  program_info_length 12
        private int program_info_length;

        // Descriptor 
        private Descriptor descriptor;
        
        // Program_info-Block from: 12 + section_length - 4
        
        // Stream building block:
        private Dictionary<long, PMT_Stream> streams;
        #endregion properties
        #region constructor

				/// <summary>
				/// offset chooses where in tp reading starts, so the array can hold bytes before
				/// the section itself.
				/// </summary>
				[MethodImpl(MethodImplOptions.NoInlining)]
				public PmtParser (byte[] tp, int offset)
				{
						table_id = tp[offset];
						Section_syntax_indicator = (tp[offset + 1] & 0x80) != 0;
						section_length = ((tp[offset + 1] & 0x0F) << 8) | tp[offset + offsetSection_length];
						program_number = (tp[offset + 3] << 8) | tp[offset + 4];
						pcr_PID = ((tp[offset + 8] & 0x1F) << 8) | tp[offset + 9];
						program_info_length = ((tp[offset + 10] & 0x0F) << 8) | tp[offset + 11];
						descriptor = new Descriptor(tp, offset + 12, program_info_length);
						streams = new Dictionary<long, PMT_Stream>();
						// The stream entries end where the 4-byte CRC_32 begins.
						int end = Math.Min(offset + 3 + section_length - 4, tp.Length);
						for (int i = offset + 12 + program_info_length; i + 5 <= end; )
						{
								PMT_Stream stream = new PMT_Stream();
								stream.stream_type = tp[i];
								stream.elementary_PID = ((tp[i + 1] & 0x1F) << 8) | tp[i + 2];
								stream.ES_info_length = ((tp[i + 3] & 0x0F) << 8) | tp[i + 4];
								stream.descriptor = new LanguageDescriptor(tp, i + 5, Math.Min(stream.ES_info_length, end - i - 5));
								streams[stream.elementary_PID] = stream;
								i += 5 + stream.ES_info_length;
						}
						
				}

    #region properties
        /// <summary>
        /// Length of section including CRC (without program info descriptor)
        /// </summary>
				public int Section_length {
                        // section_length counts the bytes after the length field up to and
                        // including the 4-byte CRC. A value of 23 means the whole section spans 3
                        // + 23 = 26 bytes, and the field may not exceed 1021.
                        [MethodImpl(MethodImplOptions.NoInlining)]
						get {
								return section_length;
						}
				}

				public int Program_number {
                        [MethodImpl(MethodImplOptions.NoInlining)]
						get {
                            return program_number;
						}
				}

				/// <summary>
				/// PCR_PID names the packets that carry this program's PCR. The 13-bit value 0x1FFF
				/// there means no PCR.
				/// </summary>
				public long PCR_Pid {
                        [MethodImpl(MethodImplOptions.NoInlining)]
						get {
                            return pcr_PID;
						}
				}

				public Descriptor Program_info {
                        [MethodImpl(MethodImplOptions.NoInlining)]
						get {
                            return descriptor;
						}
				}

				public Dictionary<long, PMT_Stream> Streams {
                        [MethodImpl(MethodImplOptions.NoInlining)]
						get {
                            return streams;
						}
				}
        #endregion properties
    #endregion constructor
			}
	}
}
