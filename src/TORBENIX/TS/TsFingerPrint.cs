/*
 * Writes and reads a fingerprint of extra recording data carried in transport packets.
 * CreateFingerPrint turns a VideoTrack into a list of packets to write. HasFingerPrint and
 * LoadFingerPrintData read one back through a TSreader into a target VideoTrack. The private
 * helpers trim a leading zero from a byte array and wrap data into a transport packet for a given
 * PID. All members are static, so no state is kept between calls.
 */
namespace TORBENIX.TS
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using DVR.Basics;
    using TORBENIX.Projects;

    /// <summary>
    /// Dises Klasse erstellt einen Fingerprint mit den DVR-TS-Zusatzdaten.
    /// </summary>
    /// <remarks>
    /// The fingerprint (VideoTrack.FingerPrint, the name of the recording's RecordingMetadata) goes
    /// into packets of FingerPrintPid, written near the start of the recording: each packet has
    /// payload_unit_start_indicator set and a zero byte (as a pointer field) before up to 183
    /// bytes of Marker and the fingerprint in UTF-8; 0xFF bytes follow the end.
    /// </remarks>
    public class TsFingerPrint
    {
        const int FingerPrintPid = 0x1FF0;
        const string Marker = "DVR-TS:";
        /// <summary>How many packets from the start HasFingerPrint and LoadFingerPrintData look through.</summary>
        const int SearchPackets = 1000;

    #region Static Methods

        /// <summary>
        /// brief Creates the finger print.
        /// </summary>
        /// <param name="track">The track.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TransportPacket> CreateFingerPrint(VideoTrack track)
        {
            // A track without a fingerprint gets one, with its metadata saved under it.
            if (track.FingerPrint == null)
                track.SaveRecordingInfoInRecordingMetadata();
            byte[] data = System.Text.Encoding.UTF8.GetBytes(Marker + track.FingerPrint);
            List<TransportPacket> packets = new List<TransportPacket>();
            for (int offset = 0; offset < data.Length; offset += 183)
            {
                TransportPacket tp = Create_Frame_Header(FingerPrintPid, new byte[] { 0 }.Concat(data.Skip(offset).Take(183)).ToArray());
                tp.setContinuityCounter((byte)packets.Count);
                packets.Add(tp);
            }
            return packets;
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
            return ReadFingerPrint(reader) != null;
        }
              

        /// <summary>
        /// brief Loads the finger print data.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="targetVideoTrack">The target video track.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadFingerPrintData(TSreader reader, VideoTrack targetVideoTrack)
        {
            string fingerPrint = ReadFingerPrint(reader);
            if (fingerPrint == null)
                return;
            targetVideoTrack.FingerPrint = fingerPrint;
            targetVideoTrack.RecordingMetadata = RecordingMetadata.ReadXML(fingerPrint);
        }

        /// <summary>
        /// The fingerprint in the first SearchPackets packets of the recording, or null; the
        /// reader's position stays where it was.
        /// </summary>
        static string ReadFingerPrint(TSreader reader)
        {
            long position = reader.Position;
            reader.Position = reader.FirstSyncByte;
            List<byte> data = new List<byte>();
            TransportPacket tp;
            for (int n = 0; n < SearchPackets && (tp = reader.ReadNextTP()) != null; n++)
                if (tp.PID == FingerPrintPid && tp.PayloadUnitStartIndicator)
                {
                    byte[] chunk = TrimFirstZero(tp.TsPacketArray.Skip(tp.PayloadOffset).ToArray());
                    int end = Array.IndexOf(chunk, (byte)0xFF);
                    data.AddRange(end < 0 ? chunk : chunk.Take(end));
                    if (end >= 0)
                        break;
                }
            reader.Position = position;
            string text = System.Text.Encoding.UTF8.GetString(data.ToArray());
            return text.StartsWith(Marker, StringComparison.Ordinal) ? text.Substring(Marker.Length) : null;
        }
       
        /// <summary>
        /// brief Trimms the first zero.
        /// </summary>
        /// <param name="byteArray">The byte array.</param> 
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static byte[] TrimFirstZero(byte[] byteArray)
        {
            return byteArray.Length > 0 && byteArray[0] == 0 ? byteArray.Skip(1).ToArray() : byteArray;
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
        // payload_unit_start_indicator, payload only, the data and 0xFF after it.
        byte[] a = Enumerable.Repeat((byte)0xFF, TransportPacket.TSPacketLength).ToArray();
        a[0] = TransportPacket.SyncByte;
        a[1] = (byte)(0x40 | ((pid >> 8) & 0x1F));
        a[2] = (byte)pid;
        a[3] = 0x10;
        data.CopyTo(a, 4);
        return new TransportPacket(a, null, null);
        }
    #endregion
    }
}
