/*
 * A time range that stores each end in two ways: as a long position (start, end) and as a
 * Timestamp (startTime, endTime). All four are written as XML elements. Duration and Length are
 * read-only and marked XmlIgnore. IComparable lets List<T>.Sort on an area list order the items.
 * Clone is virtual, and CutArea overrides it. Normalize takes no arguments and returns nothing, so
 * it can only change this area in place.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using DVR.Basics;
using TORBENIX.Basics;

namespace TORBENIX.Projects
{
	/// <summary>
	/// Selected range between two points
	/// Basic class can used for cutting, edl or color correction
	/// </summary>
	public class BaseArea : ICloneable, IComparable
	{
        /// <summary>
        /// Start and End hold these longs and StartTime and EndTime hold the Timestamps; each pair
        /// goes into the XML separately, so both forms are saved.
        /// </summary>
        long start;
        long end;
        Timestamp startTime;
        Timestamp endTime;

        public BaseArea() { }

        /// <summary>
        /// A point: both ends at the position and the time.
        /// </summary>
        public BaseArea(long position, Timestamp time)
        {
            start = end = position;
            startTime = endTime = time;
        }

        [XmlElement]
        public long Start
        {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return start; }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { start = value; }
        }

        [XmlElement]
        public long End
        {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return end; }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { end = value; }
        }

        [XmlElement]
        public Timestamp StartTime
        {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return startTime; }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { startTime = value; }
        }

		[XmlElement]
        public Timestamp EndTime
        {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return endTime; }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { endTime = value; }
        }

        /// <summary>
        /// Read-only members are already skipped by XmlSerializer, and XmlIgnore states this
        /// outright for both Duration and Length.
        /// </summary>
        [XmlIgnore]
        public Timestamp Duration { [MethodImpl(MethodImplOptions.NoInlining)] get { return endTime - startTime; } }

		[XmlIgnore]
        public long Length { [MethodImpl(MethodImplOptions.NoInlining)] get { return end - start; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            return ToString("%start% - %end%");
        }

        /// <summary>
        /// A virtual overload that takes a format string, separate from the ToString() override, so
        /// a subclass can change formatted output without touching the plain version.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string ToString(string format) {
            return Encoding.Translate(format, new string[] { "%start%", "%end%", "%duration%" },
                new object[] { startTime, endTime, Duration });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Normalize() {
			if (start > end) {
				long position = start;
				start = end;
				end = position;
			}
			if (startTime > endTime) {
				Timestamp time = startTime;
				startTime = endTime;
				endTime = time;
			}
		}

        /// <summary>
        /// Copies both ends, as positions and as times, into area.
        /// </summary>
        protected void CopyTo(BaseArea area) {
            area.start = start;
            area.end = end;
            area.startTime = startTime;
            area.endTime = endTime;
        }

		#region ICloneable Members
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object Clone() {
			return MemberwiseClone();
		}
		#endregion

		#region IComparable Members
		/// <summary>
		/// List&lt;T&gt;.Sort with no comparer reaches this method through
		/// Comparer&lt;T&gt;.Default; it receives an untyped object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo(object obj) {
			BaseArea area = obj as BaseArea;
			if (area == null)
				return 1;
			if (startTime != null && area.startTime != null)
				return startTime.Ticks.CompareTo(area.startTime.Ticks);
			return start.CompareTo(area.start);
		}
		#endregion
	}
}
