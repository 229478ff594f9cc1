/*
 * Gives bit-level read and write access over a byte buffer. The buffer can come from a byte array,
 * from a size in bytes or from a BinaryList. Readers call ReadBit or ReadBits and writers call
 * WriteBit or WriteBits, while Position and the long indexer address the buffer. The fields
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
            InitData(array);
        }

        /// <summary>
        ///   Initialisiert eine neue Instanz der <see cref = "BitStreamer" /> class.
        /// </summary>
        /// <param name = "numberOfBytes">The bytes.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitStreamer(int numberOfBytes)
        {
            InitData(new byte[numberOfBytes]);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BitStreamer"/> class.
        /// </summary>
        /// <param name="pes">The pes.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BitStreamer(BinaryList pes)
        {
            m_bl = pes;
            InitData(pes.ToArray());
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
           m_array = array;
           m_position = 0;
           m_lastbyte = array.Length;
           m_ValidData = true;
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
            return this[m_position++];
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
            long value = 0;
            for (int n = 0; n < numberOfBits; n++)
                value = (value << 1) | (long)ReadBit();
            return value;
        }

        /// <summary>
        ///   Writes a Bit and advance twho the next bind.
        /// </summary>
        /// <param name = "value">The value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteBit(short value)
        {
            this[m_position++] = (byte)value;
        }

        /// <summary>
        /// Writirs the bits.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="numberOfBits">The number of bits.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteBits(long value, int numberOfBits)
        {
            for (int n = numberOfBits - 1; n >= 0; n--)
                WriteBit((short)((value >> n) & 1));
        }

        #endregion

        #region Eigenschaften    

        /// <summary>
        /// Gets the length.
        /// In bits, like Position and the indexer.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public long Length
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_lastbyte * 8;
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
                return (byte)((m_array[index >> 3] >> (7 - (int)(index & 7))) & 1);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                int mask = 0x80 >> (int)(index & 7);
                m_array[index >> 3] = (byte)(value != 0 ? m_array[index >> 3] | mask : m_array[index >> 3] & ~mask);
                if (m_bl != null)
                    m_bl[(int)(index >> 3)] = m_array[index >> 3];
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
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_position;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_position = value;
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
