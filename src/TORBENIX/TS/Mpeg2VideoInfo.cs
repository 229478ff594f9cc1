/*
 * Examines MPEG-2 video, given as a TransportPacket or as a BinaryList of PES data. It reports
 * width, height, progressive scan, whether the data is MPEG-2 video, aspect ratio and frame rate,
 * each both as a code number and as a formatted value, along with a data offset. The tables
 * r_m_aspectRatio and r_m_frameRate belong to each instance, and the static sequence_end_code is
 * shared. Data without a sequence header gives IsMpeg2Video false and the sizes 0.
 */
namespace TORBENIX.TS
{
    using System;
    using DVR.Basics;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// brief Class for examining the Mpeg2-Video.
    /// </summary>
    public class Mpeg2VideoInfo
    {
        /// <summary>
        /// brief Initializes a new instance of the <see cref="Mpeg2VideoInfo"/> class.
        /// </summary>
        /// <param name="tp">The tp.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mpeg2VideoInfo(TransportPacket tp)
            : this()
        {
            Parse(tp.TsPacketArray, tp.PayloadOffset);
        }

        /// <summary>
        /// brief Initializes a new instance of the <see cref="Mpeg2VideoInfo"/> class.
        /// </summary>
        /// <param name="pes">The pes.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mpeg2VideoInfo(BinaryList pes)
            : this()
        {
            Parse(pes.ToArray(), 0);
        }

        Mpeg2VideoInfo()
        {
            r_m_aspectRatio = new[] { 0f, 1f, 4f / 3, 16f / 9, 2.21f };
            r_m_frameRate = new[] { 0, 24, 24, 25, 30, 30, 50, 60, 60 };
            m_offset = -1;
        }

        /// <summary>
        /// Reads the first sequence header (ISO/IEC 13818-2 6.2.2.1) at or after start, and the
        /// sequence extension (6.2.2.3) when it is the next start code in the data.
        /// </summary>
        void Parse(byte[] data, int start)
        {
            int i = StartCode(data, start);
            for (; i >= 0 && data[i + 3] != 0xB3; i = StartCode(data, i + 3)) { }
            if (i < 0 || i + 12 > data.Length)
                return;
            m_offset = i;
            BitStreamer bits = new BitStreamer(data);
            bits.Position = (i + 4) * 8;
            m_width = (int)bits.ReadBits(12);
            m_height = (int)bits.ReadBits(12);
            m_aspectRatioNumber = (int)bits.ReadBits(4);
            m_frameRateNumber = (int)bits.ReadBits(4);
            // The quantiser matrices after the header (values 1-255) never give two zero bytes in
            // a row, so the next start code is found by searching.
            i = StartCode(data, i + 12);
            if (i < 0 || i + 10 > data.Length || data[i + 3] != 0xB5 || data[i + 4] >> 4 != 1)
                return;
            bits.Position = (i + 5) * 8 + 4;
            m_progressive = bits.ReadBit() == 1;
            bits.Position += 2;
            m_width |= (int)bits.ReadBits(2) << 12;
            m_height |= (int)bits.ReadBits(2) << 12;
        }

        /// <summary>
        /// The index of the next 00 00 01 prefix with a start code byte after it, or -1.
        /// </summary>
        static int StartCode(byte[] data, int start)
        {
            for (int i = start; i + 3 < data.Length; i++)
                if (data[i] == 0 && data[i + 1] == 0 && data[i + 2] == 1)
                    return i;
            return -1;
        }

    #region Object Properties

        /// <summary>
        /// The vertical size of the sequence header. Without a sequence header:
        /// Returns 0, so a caller computing an aspect ratio from Width / Height must guard against
        /// division by zero.
        /// </summary>
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_height;
            }
        }

        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_width;
            }
        }

        /// <summary>
        /// progressive_sequence of the sequence extension. Without one:
        /// Returns false, so the video is reported as interlaced.
        /// </summary>
        public bool Progressive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_progressive;
            }
        }
    #endregion

        /// <summary>
        /// Instance readonly arrays: readonly fixes only the reference, and each instance gets its
        /// own table.
        /// </summary>
        readonly float[] r_m_aspectRatio;
        readonly int[] r_m_frameRate;

        /// <summary>
        /// brief Gets a value indicating whether this instance is mpeg2 video.
        /// </summary>
        /// <value>
        ///  if this instance is mpeg2 video; otherwise.
        /// </value>
        public bool IsMpeg2Video
        {
            // A sequence header with a size and valid aspect ratio and frame rate codes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (m_offset < 0)
                    return default(bool);
                return m_width > 0 && m_height > 0 && m_aspectRatioNumber > 0 && m_aspectRatioNumber < r_m_aspectRatio.Length
                    && m_frameRateNumber > 0 && m_frameRateNumber < r_m_frameRate.Length;
            }
        }

        /// <summary>
        /// brief Get Number Aspects the ratio.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAspectRatio()
        {
            return m_aspectRatioNumber;
        }


        /// <summary>
        /// brief Gets the number frame rate.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFrameRate()
        {
            return m_frameRateNumber;
        }

        /// <summary>
        /// brief Gets the formated aspect ratio.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetAspectRatioFormated()
        {
            // Display width / height.
            if (IsMpeg2Video)
                return r_m_aspectRatio[m_aspectRatioNumber];
            // Returns 0, a float result like the aspect ratio itself.
            return default(float);
        }

        /// <summary>
        /// brief Gets the formated frame rate.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFrameRateFormated()
        {
            // Frames per second, rounded (29.97 gives 30).
            if (IsMpeg2Video)
                return r_m_frameRate[m_frameRateNumber];
            // Returns 0, an int result.
            return default(int);
        }

        /// <summary>
        /// brief Gets the get offset.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetOffset()
        {
            // The index of the sequence header's start code; -1 without one.
            return m_offset;
        }

        

        /// <summary>
        /// Public static array shared by every instance, set up in the static constructor.
        /// </summary>
        public static readonly byte[] sequence_end_code; 

        /* dynamic DATA */
        int m_height;
        int m_width;
        bool m_progressive;
        /// <summary>
        /// The code numbers behind GetAspectRatio and GetFrameRate, as opposed to the formatted
        /// values.
        /// </summary>
        int m_aspectRatioNumber;
        int m_frameRateNumber;

        int m_offset;

        /// <summary>
        /// Runs once, before the first instance or the first use of sequence_end_code.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Mpeg2VideoInfo()
        {
            sequence_end_code = new byte[] { 0, 0, 1, 0xB7 };
        }
    }
}
