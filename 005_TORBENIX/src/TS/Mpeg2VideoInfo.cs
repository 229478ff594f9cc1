/*
 * Examines MPEG-2 video, given as a TransportPacket or as a BinaryList of PES data. It reports
 * width, height, progressive scan, whether the data is MPEG-2 video, aspect ratio and frame rate,
 * each both as a code number and as a formatted value, along with a data offset. The tables
 * r_m_aspectRatio and r_m_frameRate belong to each instance, and the static sequence_end_code is
 * shared. Every query here returns its type default, so IsMpeg2Video is false and the sizes are 0.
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
        {
        }

        /// <summary>
        /// brief Initializes a new instance of the <see cref="Mpeg2VideoInfo"/> class.
        /// </summary>
        /// <param name="pes">The pes.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mpeg2VideoInfo(BinaryList pes)
        {
        }

    #region Object Properties

        /// <summary>
        /// Returns 0, so a caller computing an aspect ratio from Width / Height must guard against
        /// division by zero.
        /// </summary>
        public int Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
        }

        /// <summary>
        /// Returns 0 for every input.
        /// </summary>
        public int Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(int);
            }
        }

        /// <summary>
        /// Returns false, so the video is reported as interlaced.
        /// </summary>
        public bool Progressive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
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
            // Returns false for every input, so a caller that gates on this rejects all data.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(bool);
            }
        }

        /// <summary>
        /// brief Get Number Aspects the ratio.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetAspectRatio()
        {
            // Returns 0 for every input.
            return default(int);
        }


        /// <summary>
        /// brief Gets the number frame rate.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetFrameRate()
        {
            // Returns 0 for every input.
            return default(int);
        }

        /// <summary>
        /// brief Gets the formated aspect ratio.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetAspectRatioFormated()
        {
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
            // Returns 0, so a caller reads the data offset as the start of the input.
            return default(int);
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
        }
    }
}
