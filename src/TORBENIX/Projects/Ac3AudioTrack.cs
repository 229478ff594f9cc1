/*
 * Holds the AC3 or E-AC3 settings of an audio track (channel layout, LFE flag, E-AC3 flag) as XML
 * elements. CompareTo orders by the E-AC3 flag and channel layout before falling back to
 * AudioTrack.CompareAudio, and ToString passes the codec name, layout and LFE mark to AudioTrack's
 * formatted text.
 */
using System;
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    /// <summary>
    /// Audio stream
    /// </summary>
    public class Ac3AudioTrack : AudioTrack
    {
        /// <summary>
        /// Values follow declaration order, so CompareTo ranks DD11 lowest, then DD10, and DD32
        /// highest; each XML name equals its member name.
        /// </summary>
        public enum Ac3Mode
        {
            [XmlEnum("DD11")]
            DD11,
            [XmlEnum("DD10")]
            DD10,
            [XmlEnum("DD20")]
            DD20,
            [XmlEnum("DD30")]
            DD30,
            [XmlEnum("DD21")]
            DD21,
            [XmlEnum("DD31")]
            DD31,
            [XmlEnum("DD22")]
            DD22,
            [XmlEnum("DD32")]
            DD32
        }

        /// <summary>
        /// On and Off carry the explicit values 1 and 0, but are written to XML as SubOn and
        /// SubOff.
        /// </summary>
        public enum LfMode
        {
            [XmlEnum("SubOn")]
            On = 1,
            [XmlEnum("SubOff")]
            Off = 0
        }

        /// <summary>
        /// Backing fields for Ac3ChannelMode, Ac3LfMode and EAC3.
        /// </summary>
        Ac3AudioTrack.Ac3Mode channelMode;
        /// <summary>
        /// Only ToString reads this; CompareTo ignores it, so two tracks differing only in LFE are
        /// ordered by the AudioTrack rules.
        /// </summary>
        Ac3AudioTrack.LfMode lfMode;
        bool eac3;

        [XmlElement()]
        public Ac3AudioTrack.Ac3Mode Ac3ChannelMode
        {
            get { return channelMode; }
            set { channelMode = value; }
        }

        [XmlElement()]
        public Ac3AudioTrack.LfMode Ac3LfMode
        {
            get { return lfMode; }
            set { lfMode = value; }
        }

        [XmlElement()]
        public bool EAC3
        {
            get { return eac3; }
            set { eac3 = value; }
        }

        #region ICloneable Members

        public override object Clone()
        {
            return base.Clone();
        }

        #endregion

        #region IComparable Members

        public override int CompareTo(object obj)
        {
            // Two AC3 tracks by E-AC3 and channel mode, then as audio tracks; a null argument sorts
            // first, and any other object after.
            if (obj == null)
                return 1;
            Ac3AudioTrack ac3 = obj as Ac3AudioTrack;
            // false sorts before true, so a plain AC3 track comes before an E-AC3 one.
            int result = ac3 == null ? 0 : eac3.CompareTo(ac3.eac3);
            if (ac3 != null && result == 0)
                result = channelMode.CompareTo(ac3.channelMode);
            if (result != 0)
                return result;
            return obj is AudioTrack audio ? CompareAudio(audio) : -1;
        }

        #endregion
        
        public override string ToString()
        {
            // Trailing parts are trimmed, so with LFE off an E-AC3 DD20 track at 448000 bit/s ends
            // in "448 kbit/s 48000 Hz E-AC3 DD20".
            return base.ToString(eac3 ? "E-AC3" : "AC3", channelMode.ToString(), lfMode == LfMode.On ? "LFE" : "");
        }
    }
}
