/*
 * Base type for a descriptor read from a byte array starting at a given offset. It keeps a tag, a
 * length, the raw bytes and a char view of them. Subclasses override the virtual GetData to parse
 * their own payload, as LanguageDescriptor does.
 */
namespace TORBENIX.TS
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Represents a Descriptor.
    /// </summary>
    public class Descriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:DVR.TS.Descriptor"/> class.
        /// </summary>
        /// <param name="feld">The feld.</param>
        /// <param name="offset">The offset.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Descriptor(byte[] feld, int offset)
            : this(feld, offset, offset + 1 < feld.Length ? 2 + feld[offset + 1] : 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DVR.TS.Descriptor"/> class.
        /// </summary>
        /// <param name="feld">The feld.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Descriptor(byte[] feld, int offset, long length)
        {
            // The bytes kept are a descriptor loop: one descriptor, or all of a PMT's loop.
            this.length = Math.Max(0, Math.Min(length, feld.Length - offset));
            data = new byte[this.length];
            Array.Copy(feld, offset, data, 0, this.length);
            charData = Array.ConvertAll(data, b => (char)b);
            tag = this.length > 0 ? data[0] : -1;
            GetData(feld, offset);
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="feld">The feld.</param>
        /// <param name="offset">The offset.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void GetData(byte[] feld, int offset)
        {
        }

        /// <summary>
        /// Whether the descriptor loop holds a descriptor with this tag.
        /// </summary>
        public bool HasTag(int tag)
        {
            return Find(tag) >= 0;
        }

        /// <summary>
        /// The index in data of the payload of the first descriptor with this tag, or -1.
        /// </summary>
        protected int Find(int tag)
        {
            for (int i = 0; i + 2 <= data.Length && i + 2 + data[i + 1] <= data.Length; i += 2 + data[i + 1])
                if (data[i] == tag)
                    return i + 2;
            return -1;
        }

        /// <summary>
        /// Descriptor tag; it is protected so that subclasses can branch on it.
        /// </summary>
        protected int tag;
        /// <summary>
        /// A long length; only the three-argument constructor takes a length, and as a long.
        /// </summary>
        protected long length;
        /// <summary>
        /// Raw descriptor bytes, kept next to charData, which holds them as characters.
        /// </summary>
        protected byte[] data;
        protected char[] charData;
    }
}
