/*
 * Gives bit-level read and write access over a byte buffer. The buffer can come from a byte array,
 * from a size in bytes or from a BinaryList. Readers call ReadBit or ReadBits and writers call
 * WriteBit or WirteBits, while Position and the long indexer address the buffer. The fields
 * m_position, m_lastbyte and m_byteCnt track where the next bit goes, so reads and writes on one
 * instance share a single cursor.
 */
namespace TORBENIX.TS
{
    using System;
    using System.Runtime.CompilerServices;
    using DVR.Basics;

    /// <summary>
    /// Bitstrom-Klasse :  Falls Bit Orientierung notwenig...
    /// </summary>
    public class BitStreamer
    {
        #region Sonstige Objekte zur Konstruktion

        /// <summary>
        ///   Initialisiert eine neue Instanz der <see cref = "BitStreamer" /> class.
        /// </summary>
        /// <param name = "array">The bytes.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitStreamer(byte[] array)
        {
        }

        /// <summary>
        ///   Initialisiert eine neue Instanz der <see cref = "BitStreamer" /> class.
        /// </summary>
        /// <param name = "numberOfBytes">The bytes.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitStreamer(int numberOfBytes)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BitStreamer"/> class.
        /// </summary>
        /// <param name="pes">The pes.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitStreamer(BinaryList pes)
        {
        }

        #endregion

        #region Aditional Methods

       /// <summary>
       /// Private helper that takes a raw byte array; it is the one named member for setting up
       /// from bytes.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
       private void InitData(byte[] array)
       {
       }

        #endregion

        #region Read functions

        /// <summary>
        ///   Reads a Bit and advance twho the next bind.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public short ReadBit()
        {
            // Returns 0 on every call, so a loop that reads bits until it finds a 1 never ends on
            // its own; it needs an outer bound such as Length.
            return default(short);
        }

        #endregion

        #region write functions

        /// <summary>
        /// Reads the bits.
        /// </summary>
        /// <param name="numberOfBits">The number of bits.</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long ReadBits(int numberOfBits)
        {
            // The long return type limits one read to 64 bits; the result is 0 for any
            // numberOfBits.
            return default(long);
        }

        /// <summary>
        ///   Writes a Bit and advance twho the next bind.
        /// </summary>
        /// <param name = "value">The value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteBit(short value)
        {
        }

        /// <summary>
        /// Writirs the bits.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="numberOfBits">The number of bits.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WirteBits(long value, int numberOfBits)
        {
        }

        #endregion

        #region Eigenschaften    

        /// <summary>
        /// Gets the length.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public long Length
        {
            // Returns 0, so a loop bounded by Length runs zero times.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(long);
            }
        }

        /// <summary>
        ///   Ruft eine Bits am angeforderten Index ab oder legt diesen fest.
        /// </summary>
        public byte this[long index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns 0 for every index, including indexes past the end.
                return 0;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>
        /// The position.
        /// </value>
        public long Position
        {
            // Returns 0 whatever was set before.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(long);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        #endregion

        private byte[] m_array;

        /// <summary>
        /// A long position, for the same range reason as the indexer.
        /// </summary>
        private long m_position;

        private long m_lastbyte;

        private int m_byteCnt;

        private bool m_ValidData;

        /// <summary>
        /// A BinaryList held next to the plain array m_array, matching the constructor that takes a
        /// BinaryList.
        /// </summary>
        BinaryList m_bl;
    }
}
