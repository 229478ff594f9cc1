/*
 * Writes and reads a fingerprint of extra recording data carried in transport packets.
 * CreateFingerPrint turns a VideoTrack into a list of packets to write. HasFingerPrint and
 * LoadFingerPrintData read one back through a TSreader into a target VideoTrack. The private
 * helpers trim a leading zero from a byte array and wrap data into a transport packet for a given
 * PID. All members are static, so no state is kept between calls.
 */
namespace TORBENIX.TS
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using DVR.Basics;
    using TORBENIX.Projects;

    /// <summary>
    /// Dises Klasse erstellt einen Fingerprint mit den DVR-TS-Zusatzdaten.
    /// </summary>
    public class TsFingerPrint
    {
    #region Static Methods

        /// <summary>
        /// brief Creates the finger print.
        /// </summary>
        /// <param name="track">The track.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TransportPacket> CreateFingerPrint(VideoTrack track)
        {
            // Returns null, so callers must check it before writing the packets.
            return null;
        }


        /// <summary>
        /// brief Determines whether the specified reader has fingerprint.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>
        ///   <c>true</c> if the specified reader has fingerprint; otherwise, <c>false</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool HasFingerPrint(TSreader reader)
        {
            // Returns false for any reader, so a caller that checks before loading never loads.
            return default(bool);
        }
              

        /// <summary>
        /// brief Loads the finger print data.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="targetVideoTrack">The target video track.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadFingerPrintData(TSreader reader, VideoTrack targetVideoTrack)
        {
        }
       
        /// <summary>
        /// brief Trimms the first zero.
        /// </summary>
        /// <param name="byteArray">The byte array.</param> 
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static byte[] TrimFirstZero(byte[] byteArray)
        {
            // Returns null for any input, including an empty array.
            return null;
        }


        /// <summary>
        /// Creates the frame header.
        /// </summary>
        /// <param name="pid">The pid.</param>
        /// <param name="data">The data.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static TransportPacket Create_Frame_Header(int pid, byte[] data)
        {
        // Returns default(TransportPacket) for any pid and data.
        return default(TransportPacket);
        }
    #endregion
    }
}
