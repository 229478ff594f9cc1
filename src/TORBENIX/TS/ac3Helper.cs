/*
 * Named codes for AC-3 and E-AC-3 header fields. They are short constants inside structs, so they
 * compare directly with the short-typed getters of AC3Info.
 */
namespace TORBENIX.TS
{
	/// <summary>
	/// Standard fscod_samplerate
	/// </summary>
	public struct AC3_Samplerate
	{
		/// <summary>
		/// fscod is a 2-bit field in the AC-3 sync info; code 3 is reserved and names no sample
		/// rate.
		/// </summary>
		public const short _48kHz = 0;
		public const short _44_1kHz = 1;
		public const short _32_kHz = 2;
        public const short reserved = 3;
	}
	/// <summary>
	/// Standard acmod - Audio Coding Mode of AC3	
	/// </summary>
	public struct AC3_Mode
	{
    #region maybe not needed formats
    public const short unkown	= -1;// not read yet
	/// <summary>
	/// acmod is 3 bits. 0 is dual mono 1+1, 1 a single center channel, and higher codes count front
	/// and surround channels, up to 7 for 3 front and 2 surround.
	/// </summary>
	public const short _1_1	    = 0;
    public const short _1_0	    = 1;
    public const short _2_0	    = 2;
    public const short _3_0	    = 3;
    public const short _2_1	    = 4;
    public const short _3_1	    = 5;
    public const short _2_2	    = 6;
    public const short _3_2	    = 7;
    #endregion
    }
	/// <summary>
	/// Standard lfe_on - true if lf-channel is on
	/// </summary>
	public struct LF_Mode
	{
		/// <summary>
		/// lfeon is one bit, so a header can only give 0 or 1.
		/// </summary>
		public const short unkown = -1;
        public const short _0 = 0;
        public const short _1 = 1;
        }
	
    /// <summary>
	/// Standard fscod_samplerate E-AC3
	/// 48kHz : 0 
	/// 44.1kHz  : 1
	/// 32 kHz : 2
	/// fs code2 ( special for E-AC3 for some reason they included la hebrida ) : 3
	/// no data : 4
	/// </summary>
	public struct EAC3_Samplerate
	{
		public const short _48kHz = 0;
		public const short _44_1kHz = 1;
		public const short _32_kHz = 2;
        /// <summary>
        /// In E-AC-3, fscod 3 means the rate comes from fscod2 instead, which adds the halved rates
        /// 24, 22.05 and 16 kHz.
        /// </summary>
        public const short fscod2 = 3;
		public const short nothing = 4;
	}
}
