/*
 * A point or span of time in the 90 kHz ticks of the MPEG system clock (PTS, DTS and the PCR base).
 * XML-serialisable: the tick count is the element's text. Operators follow C#'s lifted nullable
 * rules: + and - with a null operand give null, comparisons with a null operand are false, and two
 * nulls are equal.
 */
using System;
using System.Xml.Serialization;

namespace TORBENIX.Basics
{
    public class Timestamp : IComparable
    {
        public const long TicksPerMillisecond = 90;

        public Timestamp() { }

        public Timestamp(long ticks) { Ticks = ticks; }

        [XmlText]
        public long Ticks { get; set; }

        [XmlIgnore]
        public double TotalMilliseconds => Ticks / (double)TicksPerMillisecond;

        public static Timestamp FromMilliseconds(double milliseconds) => new Timestamp((long)Math.Round(milliseconds * TicksPerMillisecond));

        public TimeSpan ToTimeSpan() => TimeSpan.FromTicks(Ticks * TimeSpan.TicksPerMillisecond / TicksPerMillisecond);

        public static Timestamp operator +(Timestamp a, Timestamp b) => a is null || b is null ? null : new Timestamp(a.Ticks + b.Ticks);
        public static Timestamp operator -(Timestamp a, Timestamp b) => a is null || b is null ? null : new Timestamp(a.Ticks - b.Ticks);
        public static bool operator <(Timestamp a, Timestamp b) => !(a is null) && !(b is null) && a.Ticks < b.Ticks;
        public static bool operator >(Timestamp a, Timestamp b) => !(a is null) && !(b is null) && a.Ticks > b.Ticks;
        public static bool operator <=(Timestamp a, Timestamp b) => !(a is null) && !(b is null) && a.Ticks <= b.Ticks;
        public static bool operator >=(Timestamp a, Timestamp b) => !(a is null) && !(b is null) && a.Ticks >= b.Ticks;
        public static bool operator ==(Timestamp a, Timestamp b) => a is null ? b is null : !(b is null) && a.Ticks == b.Ticks;
        public static bool operator !=(Timestamp a, Timestamp b) => !(a == b);

        public override bool Equals(object obj) => obj is Timestamp other && other.Ticks == Ticks;

        public override int GetHashCode() => Ticks.GetHashCode();

        /// <summary>Null sorts first.</summary>
        public int CompareTo(object obj) => obj is Timestamp other ? Ticks.CompareTo(other.Ticks) : 1;

        /// <summary>hh:mm:ss.fff; a negative span gets a leading minus.</summary>
        public override string ToString()
        {
            TimeSpan t = ToTimeSpan().Duration();
            return (Ticks < 0 ? "-" : "") + string.Format("{0:00}:{1:00}:{2:00}.{3:000}", (int)t.TotalHours, t.Minutes, t.Seconds, t.Milliseconds);
        }
    }
}
