/*
 * The H.264 Annex B NAL unit parser that CheckNalWrapper and CheckNalWrapper2 hold (ITU-T H.264
 * 7.3). Each call looks at one piece of data on its own: the NAL units that start in it by their
 * 00 00 01 prefix, with the emulation prevention bytes taken out. A picture starts with the slice
 * whose first_mb_in_slice is 0. The mode decides what marks a picture:
 * - AllNal: slice headers, with frame_num and pic_order_cnt_lsb read through the last SPS;
 * - CheckSimple: the slice type alone, which needs no parameter set;
 * - OnlyNal5: IDR pictures only; OnlyNal7: each SPS as an I picture; OnlyNal9: the access unit
 *   delimiters' primary_pic_type.
 */
namespace TORBENIX.TS
{
    using System;
    using System.Collections.Generic;

    public class CheckNAL
    {
        /// <summary>
        /// profile_idc values whose SPS carries chroma_format_idc and the scaling lists.
        /// </summary>
        static readonly int[] HighProfiles = { 100, 110, 122, 244, 44, 83, 86, 118, 128, 138, 139, 134, 135 };

        /// <summary>
        /// Picture type by slice_type % 5 (P, B, I, SP, SI) and by primary_pic_type (table 7-5).
        /// </summary>
        static readonly FrameType[] SliceTypes = { FrameType.P_Frame, FrameType.B_Frame, FrameType.I_Frame, FrameType.P_Frame, FrameType.I_Frame };
        static readonly FrameType[] PrimaryPicTypes = { FrameType.I_Frame, FrameType.P_Frame, FrameType.B_Frame, FrameType.I_Frame, FrameType.P_Frame, FrameType.I_Frame, FrameType.P_Frame, FrameType.B_Frame };

        readonly CheckNalTypes mode;
        int log2MaxFrameNum;
        int picOrderCntType;
        int log2MaxPicOrderCntLsb;
        bool frameMbsOnly = true;
        bool separateColourPlane;

        public CheckNAL(CheckNalTypes mode)
        {
            this.mode = mode;
        }

        /// <summary>
        /// The highest type of the pictures that start in the data checked last; NoFrame if none.
        /// </summary>
        public FrameType Frame { get; private set; }

        /// <summary>
        /// The pictures of all data checked.
        /// </summary>
        public int FrameCount { get; private set; }

        /// <summary>
        /// frame_num and pic_order_cnt_lsb of the last slice read (AllNal, after an SPS).
        /// </summary>
        public int FrameNum { get; set; }

        public int PicOrderCntLsb { get; private set; }

        /// <summary>
        /// first_mb_in_slice of the first slice in the data checked last; -1 without one.
        /// </summary>
        public int FirstMbInSlice { get; private set; }

        /// <summary>
        /// The packet's payload, after its PES header when one starts in it.
        /// </summary>
        public void Check(TransportPacket tp)
        {
            Check(tp.TsPacketArray, tp.HasPES ? tp.Pes.PayloadOffset : tp.PayloadOffset);
        }

        public void Check(byte[] data, int offset)
        {
            Frame = FrameType.NoFrame;
            FirstMbInSlice = -1;
            int start = NextStartCode(data, offset);
            while (start >= 0)
            {
                int end = NextStartCode(data, start + 3);
                List<byte> nal = new List<byte>();
                for (int i = start + 3; i < (end < 0 ? data.Length : end); i++)
                    if (!(data[i] == 3 && nal.Count >= 2 && nal[nal.Count - 1] == 0 && nal[nal.Count - 2] == 0))
                        nal.Add(data[i]);
                try
                {
                    if (nal.Count > 0)
                        Read(nal.ToArray());
                }
                catch (IndexOutOfRangeException)
                {
                    // The unit goes on past the data; its header is left unread.
                }
                start = end;
            }
        }

        static int NextStartCode(byte[] data, int from)
        {
            for (int i = from; i + 2 < data.Length; i++)
                if (data[i] == 0 && data[i + 1] == 0 && data[i + 2] == 1)
                    return i;
            return -1;
        }

        void Read(byte[] nal)
        {
            int type = nal[0] & 0x1F;
            BitStreamer bits = new BitStreamer(nal);
            bits.Position = 8;
            if (type == 9 && mode == CheckNalTypes.OnlyNal9)
                Found(PrimaryPicTypes[bits.ReadBits(3)]);
            else if (type == 7 && mode == CheckNalTypes.OnlyNal7)
                Found(FrameType.I_Frame);
            else if (type == 7 && mode == CheckNalTypes.AllNal)
                ReadSps(bits);
            else if (type == 1 || type == 5)
                ReadSlice(bits, type == 5);
        }

        /// <summary>
        /// seq_parameter_set_data (7.3.2.1.1) up to frame_mbs_only_flag.
        /// </summary>
        void ReadSps(BitStreamer bits)
        {
            int profile = (int)bits.ReadBits(8);
            bits.ReadBits(16);
            Ue(bits);
            separateColourPlane = false;
            if (Array.IndexOf(HighProfiles, profile) >= 0)
            {
                int chromaFormat = Ue(bits);
                if (chromaFormat == 3)
                    separateColourPlane = bits.ReadBit() == 1;
                Ue(bits);
                Ue(bits);
                bits.ReadBit();
                if (bits.ReadBit() == 1)
                    for (int list = 0; list < (chromaFormat != 3 ? 8 : 12); list++)
                        if (bits.ReadBit() == 1)
                            // scaling_list: delta_scale until the next scale is 0.
                            for (int j = 0, last = 8, next = 8; j < (list < 6 ? 16 : 64) && next != 0; j++)
                            {
                                next = (last + Se(bits) + 256) % 256;
                                last = next == 0 ? last : next;
                            }
            }
            log2MaxFrameNum = Ue(bits) + 4;
            picOrderCntType = Ue(bits);
            if (picOrderCntType == 0)
                log2MaxPicOrderCntLsb = Ue(bits) + 4;
            else if (picOrderCntType == 1)
            {
                bits.ReadBit();
                Se(bits);
                Se(bits);
                for (int n = Ue(bits); n > 0; n--)
                    Se(bits);
            }
            Ue(bits);
            bits.ReadBit();
            Ue(bits);
            Ue(bits);
            frameMbsOnly = bits.ReadBit() == 1;
        }

        /// <summary>
        /// slice_header (7.3.3) up to pic_order_cnt_lsb.
        /// </summary>
        void ReadSlice(BitStreamer bits, bool idr)
        {
            int firstMb = Ue(bits);
            if (FirstMbInSlice < 0)
                FirstMbInSlice = firstMb;
            int sliceType = Ue(bits) % 5;
            if (firstMb == 0 && (mode == CheckNalTypes.AllNal || mode == CheckNalTypes.CheckSimple || mode == CheckNalTypes.OnlyNal5 && idr))
                Found(idr ? FrameType.IDR_Frame : SliceTypes[sliceType]);
            if (mode != CheckNalTypes.AllNal || log2MaxFrameNum == 0)
                return;
            Ue(bits);
            if (separateColourPlane)
                bits.ReadBits(2);
            FrameNum = (int)bits.ReadBits(log2MaxFrameNum);
            if (!frameMbsOnly && bits.ReadBit() == 1)
                bits.ReadBit();
            if (idr)
                Ue(bits);
            if (picOrderCntType == 0)
                PicOrderCntLsb = (int)bits.ReadBits(log2MaxPicOrderCntLsb);
        }

        void Found(FrameType type)
        {
            if (type > Frame)
                Frame = type;
            FrameCount++;
        }

        /// <summary>
        /// Exp-Golomb codes ue(v) and se(v) (9.1).
        /// </summary>
        static int Ue(BitStreamer bits)
        {
            int zeros = 0;
            while (bits.ReadBit() == 0)
                zeros++;
            return (int)((1L << zeros) - 1 + bits.ReadBits(zeros));
        }

        static int Se(BitStreamer bits)
        {
            int k = Ue(bits);
            return (k & 1) != 0 ? (k + 1) / 2 : -(k / 2);
        }
    }
}
