/*
 * Examines a transport packet for an Enhanced AC-3 (EAC3) audio stream. The results are exposed as
 * a detection flag, sample rate, mode, LF mode, bitrate and two data offsets. An instance is built
 * from one TransportPacket and then only queried, because every result is a read-only property or
 * a parameterless method. The two static helpers turn a mode index or a sample-rate index into a
 * display value without an instance. A packet without an E-AC-3 syncframe gives IsEAC3 false.
 */
namespace TORBENIX.TS
{
    using System.Runtime.CompilerServices;
    using DVR.Basics;

    /// <summary>
    /// brief Class for examining Eac3 streams.
    /// </summary>
    public class EAC3Info
    {
    #region Diverses
        /// <summary>
        /// A static readonly table shared by every instance; readonly fixes only the array
        /// reference after type initialization, while its elements stay writable.
        /// </summary>
        static readonly int[] SamplesPerSyncframe;

        /// <summary>
        /// A static array that is not readonly, so any code in the class may replace it, and every
        /// instance sees the change at once.
        /// </summary>
        static string[] Eac3mode;


        /// <summary>
        /// Runs once, before the first instance is created and before any static member is first
        /// used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static EAC3Info()
        {
            // Samples per syncframe by numblkscod: 1, 2, 3 or 6 blocks of 256.
            SamplesPerSyncframe = new[] { 256, 512, 768, 1536 };
            Eac3mode = new[] { "1+1", "1/0", "2/0", "3/0", "2/1", "3/1", "2/2", "3/2" };
        }

        /// <summary>
        /// brief Initializes a new instance of the <see cref="EAC3Info"/> class.
        /// </summary>
        /// <param name="tp">The tp.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EAC3Info(TransportPacket tp)
        {
            m_newTp = tp;
            byte[] a = tp.TsPacketArray;
            m_offset = tp.HasPES ? tp.Pes.PayloadOffset : tp.PayloadOffset;
            // The first syncword; an AC-3 one (bsid 8 or less) is no E-AC-3 syncframe.
            for (; m_offset + 6 <= a.Length; m_offset++)
                if (a[m_offset] == 0x0B && a[m_offset + 1] == 0x77)
                {
                    // frmsiz: words per syncframe minus one (A/52 E.2.3.1.3).
                    if (Bsid > 10 && Bsid <= 16)
                        m_length = ((((a[m_offset + 2] & 7) << 8) | a[m_offset + 3]) + 1) * 2;
                    return;
                }
        }

        /// <summary>
        /// A byte of the syncframe header, from its syncword on: 2 strmtyp, substreamid, frmsiz;
        /// 4 fscod, fscod2 or numblkscod, acmod, lfeon; 5 bsid (A/52 E.2.2.2).
        /// </summary>
        byte Header(int index)
        {
            return m_newTp.TsPacketArray[m_offset + index];
        }

        int Bsid
        {
            get { return Header(5) >> 3; }
        }
    #endregion




        /// <summary>
        /// brief Gets a value indicating whether this instance is EAC3.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is EAC3; otherwise, <c>false</c>.
        /// </value>
        public bool IsEAC3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_length > 0;
            }
        }

        /// <summary>
        /// brief Gets the get EAC3 samplerate.
        /// </summary>
        /// <value>
        /// The get EAC3 samplerate.
        /// </value>
        public short GetEAC3Samplerate
        {
            // A short is enough for a sample-rate code or index, but not for a rate in
            // hertz such as 48000, which is above short.MaxValue (32767).
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return IsEAC3 ? (short)(Header(4) >> 6) : EAC3_Samplerate.nothing;
            }
        }

        /// <summary>
        /// brief Gets the get EAC3 mode.
        /// </summary>
        /// <value>
        /// The get EAC3 mode.
        /// </value>
        public short GetEAC3Mode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return IsEAC3 ? (short)((Header(4) >> 1) & 7) : AC3_Mode.unkown;
            }
        }

        /// <summary>
        /// brief Gets the get lf mode.
        /// </summary>
        /// <value>
        /// The get lf mode.
        /// </value>
        public short GetLfMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return IsEAC3 ? (short)(Header(4) & 1) : LF_Mode.unkown;
            }
        }

        /// <summary>
        /// brief Gets the get bitrate.
        /// </summary>
        /// <value>
        /// The get bitrate.
        /// </value>
        public int GetBitrate
        {
            // kbit/s of the syncframe: its bits over its samples at its sample rate.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!IsEAC3)
                    // Returns 0, so a caller computing durations from the bitrate must guard against
                    // division by zero.
                    return default(int);
                int fscod = Header(4) >> 6, code = (Header(4) >> 4) & 3;
                int rate = fscod == EAC3_Samplerate.fscod2 ? GetEAC3SamplerateFormated(code) / 2 : GetEAC3SamplerateFormated(fscod);
                return (int)((long)m_length * 8 * rate / SamplesPerSyncframe[fscod == EAC3_Samplerate.fscod2 ? 3 : code] / 1000);
            }
        }

        /// <summary>
        /// brief Gets the get offset.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetOffset()
        {
            // The syncword's index in the packet.
            return m_offset;
        }

        /// <summary>
        /// brief Gets the get offset relativ.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetOffsetRelativ()
        {
            return m_offset - m_newTp.PayloadOffset;
        }

        /// <summary>
        /// brief Gets the EAC3 mode formated.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEAC3ModeFormated(int index)
        {
            if (index >= 0 && index < Eac3mode.Length)
                return Eac3mode[index];
            // Null for a negative or out-of-range index, so callers that
            // format the result must handle null.
            return default(string);
        }


        /// <summary>
        /// brief Gets the EAC3 samplerate formated.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetEAC3SamplerateFormated(int index)
        {
            if (index >= 0 && index < 3)
                return AC3Info.GetAC3SamplerateFormated(index);
            // 0 for an index that names no rate: fscod2 (its rate is half that of the fscod2 value
            // read as fscod) and nothing.
            return default(int);
        }
        TransportPacket m_newTp;
        int m_offset;
        int m_length;
        int m_count;
    }
}
