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
            get { return 0; }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        [XmlElement]
        public long End
        {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 0; }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        [XmlElement]
        public Timestamp StartTime
        {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(Timestamp); }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

		[XmlElement]
        public Timestamp EndTime
        {
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return default(Timestamp); }
            [DebuggerStepThrough]
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { }
        }

        /// <summary>
        /// Read-only members are already skipped by XmlSerializer, and XmlIgnore states this
        /// outright for both Duration and Length.
        /// </summary>
        [XmlIgnore]
        public Timestamp Duration { [MethodImpl(MethodImplOptions.NoInlining)] get { return default(Timestamp); } }

		[XmlIgnore]
        public long Length { [MethodImpl(MethodImplOptions.NoInlining)] get { return 0; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            return null;
        }

        /// <summary>
        /// A virtual overload that takes a format string, separate from the ToString() override, so
        /// a subclass can change formatted output without touching the plain version.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string ToString(string format) {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void Normalize() {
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
			return null;
		}
		#endregion

		#region IComparable Members
		/// <summary>
		/// List&lt;T&gt;.Sort with no comparer reaches this method through
		/// Comparer&lt;T&gt;.Default; it receives an untyped object.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo(object obj) {
			return 0;
		}
		#endregion
	}
}
