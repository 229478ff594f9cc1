/*
 * Examines a transport packet for an Enhanced AC-3 (EAC3) audio stream. The results are exposed as
 * a detection flag, sample rate, mode, LF mode, bitrate and two data offsets. An instance is built
 * from one TransportPacket and then only queried, because every result is a read-only property or
 * a parameterless method. The two static helpers turn a mode index or a sample-rate index into a
 * display value without an instance. Each query here returns its type default, so IsEAC3 is false,
 * the numbers are 0 and the mode text is null.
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
        static readonly int[] r_m_1536;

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
        }

        /// <summary>
        /// brief Initializes a new instance of the <see cref="EAC3Info"/> class.
        /// </summary>
        /// <param name="tp">The tp.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EAC3Info(TransportPacket tp)
        {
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
            // Returns false on every call, so a caller that gates on IsEAC3 treats every packet as
            // non-EAC3.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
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
            // Returns 0; a short is enough for a sample-rate code or index, but not for a rate in
            // hertz such as 48000, which is above short.MaxValue (32767).
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(short);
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
            // Returns 0 for every packet.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(short);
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
            // Returns 0 for every packet.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(short);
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
            // Returns 0, so a caller computing durations from the bitrate must guard against
            // division by zero.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
        }

        /// <summary>
        /// brief Gets the get offset.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetOffset()
        {
            // Returns 0, the same value as GetOffsetRelativ, so the absolute and the relative
            // offset cannot be told apart.
            return default(int);
        }

        /// <summary>
        /// brief Gets the get offset relativ.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetOffsetRelativ()
        {
            return default(int);
        }

        /// <summary>
        /// brief Gets the EAC3 mode formated.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetEAC3ModeFormated(int index)
        {
            // Returns null for any index, including negative or out-of-range ones, so callers that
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
            // Returns 0 for any index, so an unknown index cannot be told apart from a valid index
            // that maps to 0.
            return default(int);
        }
        TransportPacket m_newTp;
        int m_offset;
        int m_length;
        int m_count;
    }
}
