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
    using System.Linq;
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
            public Timestamp lastTimestamp;
            public Timestamp newTimestamp;

            /// <summary>
            /// The : this() call zeroes every field first, so the body need not assign each one
            /// itself.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public TimestampShifting(Timestamp _lastTs, Timestamp _newTs) : this()
            {
                lastTimestamp = _lastTs;
                newTimestamp = _newTs;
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
                pos = _pos;
                timestamp = _timesampt;
            }
        };


        const long m_maxDeltaMs2 = 10485760;

        /// <summary>
        /// PTS and PCR base wrap around at 2^33 ticks.
        /// </summary>
        const long m_wrap = 1L << 33;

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
            m_reader = reader;
            m_track = videoTrack;
            m_firstTimestamp = videoTrack.FirstPts;
            m_lastTimestamp = videoTrack.LastPts;
            m_tsDict = new Dictionary<long, TimestampShifting>();
            m_pcrDict = new Dictionary<long, TimestampShifting>();
            // A recording that ends with a smaller timestamp than it starts with has wrapped around.
            WraparoundCheck = m_lastTimestamp < m_firstTimestamp || videoTrack.LastPcr < videoTrack.FirstPcr;
            if (WraparoundCheck)
                DetectWraparounds();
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
            if (m_track.LastPcr < m_track.FirstPcr)
                WraparoundCorrectionPcr(m_reader.FirstSyncByte, m_reader.FileSize, new Timestamp((m_track.FirstPcr.Ticks + m_track.LastPcr.Ticks) / 2));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CollectPtsWraparounds()
        {
            if (m_lastTimestamp < m_firstTimestamp)
                WraparoundCorrectionTs(m_reader.FirstSyncByte, m_reader.FileSize, new Timestamp((m_firstTimestamp.Ticks + m_lastTimestamp.Ticks) / 2));
        }

    #endregion

    #region Prot. Interface

        /// <summary>
        /// brief Gets the corrected timestamp.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Timestamp GetCorrectedPts(Timestamp timestamp, long position)
        {
            return Correct(m_tsDict, timestamp, position);
        }

        /// <summary>
        /// The timestamp plus 2^33 for each wraparound before the file position. Near a
        /// wraparound the value decides: one still near the last value before it has not wrapped
        /// yet, one near the first value after it already has.
        /// </summary>
        static Timestamp Correct(Dictionary<long, TimestampShifting> wraparounds, Timestamp timestamp, long position)
        {
            if (timestamp == null)
                return null;
            int count = 0;
            foreach (KeyValuePair<long, TimestampShifting> wrap in wraparounds)
                if (wrap.Key <= position ? timestamp.Ticks < wrap.Value.lastTimestamp.Ticks - m_maxDeltaMs2 : timestamp.Ticks < wrap.Value.newTimestamp.Ticks + m_maxDeltaMs2)
                    count++;
            return new Timestamp(timestamp.Ticks + count * m_wrap);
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
            // The end of the recording when no wraparound follows.
            return m_tsDict.Keys.Concat(m_pcrDict.Keys).Where(pos => pos > currentPosition).DefaultIfEmpty(m_reader.FileSize).Min();
        }

        /// <summary>
        /// Gets the previous wraparound position.
        /// </summary>
        /// <param name="currentPosition">The current position.</param>
        /// <returns>The previous wraparound position.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetPrevWraparoundPos(long currentPosition)
        {
            // The start of the file when no wraparound precedes.
            return m_tsDict.Keys.Concat(m_pcrDict.Keys).Where(pos => pos < currentPosition).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// brief Gets the corrected pcr.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Timestamp GetCorrectedPcr(Timestamp timestamp, long position)
        {
            return Correct(m_pcrDict, timestamp, position);
        }

    #endregion

    #region Hilfsfunktionen

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DetectFirstSyncbyte()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WraparoundCorrectionPcr(long filePos, long endPosition, Timestamp timestamp)
        {
            FindWraparound(m_pcrDict, true, filePos, endPosition, timestamp);
        }

    #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        void DetectWraparounds()
        {
            long position = m_reader.Position;
            CollectPtsWraparounds();
            CollectPcrWraparounds();
            m_reader.Position = position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void WraparoundCorrectionTs(long filePos, long endPosition, Timestamp timestamp)
        {
            FindWraparound(m_tsDict, false, filePos, endPosition, timestamp);
        }

        /// <summary>
        /// Finds by bisection between the file positions low and high the first packet whose
        /// timestamp (a PTS of the track's PID, or a PCR) lies below the threshold, that is, has
        /// wrapped around, and records it with the last timestamp seen before it.
        /// </summary>
        void FindWraparound(Dictionary<long, TimestampShifting> wraparounds, bool pcr, long low, long high, Timestamp threshold)
        {
            int size = m_reader.TsPaketSize;
            Timestamp last = threshold, next = null;
            long found = -1;
            while (low < high)
            {
                long mid = low + (high - low) / 2 / size * size, pos = mid;
                Timestamp timestamp = null;
                m_reader.Position = mid;
                for (TransportPacket tp; timestamp == null && m_reader.Position < high && (tp = m_reader.ReadNextTP()) != null; )
                {
                    pos = m_reader.Position - size;
                    if (pcr)
                        timestamp = tp.PID == m_track.PcrPID ? tp.PcrNoCorrection : null;
                    else if (tp.HasPES && (m_track.PID == 0 || tp.PID == m_track.PID))
                        timestamp = tp.Pes.PTS;
                }
                if (timestamp == null)
                    high = mid;
                else if (timestamp >= threshold)
                {
                    low = pos + size;
                    last = timestamp;
                }
                else
                {
                    high = found = pos;
                    next = timestamp;
                }
            }
            if (found >= 0)
                wraparounds[found] = new TimestampShifting(last, next);
        }
    }
}
