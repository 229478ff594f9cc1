/*
 * Wraps an int bit set of wizard options. Each static field is one bit, | merges masks, and Has
 * tests them; WizzardBaseForm reads the mask to hide buttons and images or to override the banner.
 */
namespace HS.Gui.Wizzard
{
    /// <summary>
    /// Options of a wizard form: which buttons and images it hides or overrides. Combined with |.
    /// </summary>
    public struct OptionMask
    {
        private readonly int _bits;

        /// <summary>
        /// Private, so outside code builds masks from the named fields or by copying rather than
        /// from raw ints.
        /// </summary>
        private OptionMask(int bits)
        {
            _bits = bits;
        }

        public OptionMask(OptionMask mask)
        {
            _bits = mask._bits;
        }

        /// <summary>
        /// Each value is a distinct power of two, so a combined mask keeps every option separate.
        /// </summary>
        public static readonly OptionMask HideFinishButton = new OptionMask(1);
        public static readonly OptionMask HideBannerImage = new OptionMask(2);
        public static readonly OptionMask HideCancelButton = new OptionMask(4);
        public static readonly OptionMask HideHolderOutline = new OptionMask(8);
        public static readonly OptionMask HideNextButton = new OptionMask(16);
        public static readonly OptionMask HideOptionButton = new OptionMask(32);
        public static readonly OptionMask OverrideHelpButton = new OptionMask(64);
        public static readonly OptionMask HideBackButton = new OptionMask(128);
        public static readonly OptionMask OverrideBannerPosition = new OptionMask(256);
        public static readonly OptionMask OverrideBannerImage = new OptionMask(512);

        public static OptionMask operator |(OptionMask a, OptionMask b)
        {
            return new OptionMask(a._bits | b._bits);
        }

        /// <summary>True when every bit of the option is set.</summary>
        public bool Has(OptionMask option)
        {
            // All of option's bits must be set; e.g. a mask of 1|4=5 gives true for Has(5) and
            // false for Has(HideNextButton=16). An option with no bits is always true.
            return (_bits & option._bits) == option._bits;
        }
    }
}
