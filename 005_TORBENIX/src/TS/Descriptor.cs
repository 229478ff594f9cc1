/*
 * Base type for a descriptor read from a byte array starting at a given offset. It keeps a tag, a
 * length, the raw bytes and a char view of them. Subclasses override the virtual GetData to parse
 * their own payload, as LanguageDescriptor does.
 */
namespace TORBENIX.TS
{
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
