/*
 * Corrects PTS and PCR timestamps across wraparounds in a recording read through a TSreader. PTS
 * and PCR base values are 33-bit counters at 90 kHz, so they wrap after 2^33 = 8,589,934,592
 * ticks, which is about 95,444 seconds or 26.5 hours. The helper collects wraparounds in
 * dictionaries keyed by a long, one dictionary for PTS and one for PCR. GetCorrectedPts and
 * GetCorrectedPcr then take a timestamp with its position, and GetNextWraparoundPos and
 * GetPrevWraparoundPos locate neighbouring wraparounds.
 */
namespace TORBENIX.TS
{
    using System.Collections.Generic;
    using DVR.Basics;
    using TORBENIX.Basics;
    using TORBENIX.Projects;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// brief Class for adjusting Timestamps and Wraparounds.
    /// </summary>
    public class TimestampHelper
    {
        /// <summary>
        /// A value type: reading one from m_tsDict or m_pcrDict yields a copy, so changing its
        /// fields does not change the stored entry unless it is assigned back.
        /// </summary>
        struct TimestampShifting
        {
            public Timestamp lastPcr;
            public Timestamp newPcr;

            /// <summary>
            /// The : this() call zeroes every field first, so the body need not assign each one
            /// itself.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TimestampShifting(Timestamp _lastTs, Timestamp _newTs) : this()
            {
            }
        };

        /// <summary>
        /// Pairs a long position with a timestamp; it is also a value type, copied on every read.
        /// </summary>
        struct PositionTimestamp
        {
            public long pos;
            public Timestamp timestamp;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public PositionTimestamp(long _pos, Timestamp _timesampt) : this()
            {
            }
        };


        const long m_maxDeltaMs2 = 10485760;

        /// <summary>
        /// The reader and track passed to the constructor.
        /// </summary>
        TSreader m_reader;

        Timestamp m_firstTimestamp;

        Timestamp m_lastTimestamp;

        VideoTrack m_track;

        /// <summary>
        /// Keyed by a long and holding the last and new timestamp of each shift; keys must be
        /// unique, because Dictionary.Add throws on a duplicate key.
        /// </summary>
        Dictionary<long, TimestampShifting> m_tsDict;

        Dictionary<long, TimestampShifting> m_pcrDict;

        bool WraparoundCheck;

    #region Diverses

        /// <summary>
        /// brief Initializes a new instance of the <see cref="TimestampHelper"/> class.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <param name="videoTrack">The video track.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimestampHelper(TSreader reader, VideoTrack videoTrack)
        {
        }

    #endregion

    #region Helper - Correction :  Timestamps 

        [MethodImpl(MethodImplOptions.NoInlining)]
        void GetCorrectedWraparound()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CollectPcrWraparounds()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CollectPtsWraparounds()
        {
        }

    #endregion

    #region Prot. Interface

        /// <summary>
        /// brief Gets the corrected timestamp.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="postion">The postion.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Timestamp GetCorrectedPts(Timestamp timestamp, long postion)
        {
            // Returns default(Timestamp) for any timestamp and position.
            return default(Timestamp);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        long WraparoundCorrection(long filePos)
        {
            return default(long);
        }
        /// <summary>
        /// Gets the next wraparound position.
        /// </summary>
        /// <param name="currentPosition">The current position.</param>
        /// <returns>The next wraparound position.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetNextWraparoundPos(long currentPosition)
        {
            // Returns 0 for any currentPosition, so a caller looping from one wraparound to the
            // next never moves forward.
            return default(long);
        }

        /// <summary>
        /// Gets the previous wraparound position.
        /// </summary>
        /// <param name="currentPosition">The current position.</param>
        /// <returns>The previous wraparound position.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetPrevWraparoundPos(long currentPosition)
        {
            // Returns 0 for any currentPosition.
            return default(long);
        }

        /// <summary>
        /// brief Gets the corrected pcr.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="postion">The postion.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Timestamp GetCorrectedPcr(Timestamp timestamp, long postion)
        {
            // Returns default(Timestamp) for any timestamp and position.
            return default(Timestamp);
        }

    #endregion

    #region Hilfsfunktionen

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DetectFirstSyncbyte()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WraparoundCorrectionPcr(long filePos, long r_newPosition, Timestamp timestamp)
        {
        }

    #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DetectWraparounds()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WraparoundCorrectionTs(long _filePos, long r_newPosition, Timestamp timestamp)
        {
        }
    }
}
