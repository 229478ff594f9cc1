/*
 * Reads a language descriptor from a byte array at an offset. It builds on Descriptor and
 * overrides GetData to read its own fields. The result is offered as the string Lang.
 */
namespace TORBENIX.TS
{
    using System.Runtime.CompilerServices;
    using DVR.Basics;

    /// <summary>
    /// Represents the decriptor for language.
    /// </summary>
    public class LanguageDescriptor : Descriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:DVR.TS.LanguageDescriptor"/> class.
        /// </summary>
        /// <param name="feld">The feld.</param>
        /// <param name="offset">The offset.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LanguageDescriptor(byte[] feld, int offset) : base (feld, offset)
        {            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DVR.TS.LanguageDescriptor"/> class.
        /// </summary>
        /// <param name="feld">The feld.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LanguageDescriptor(byte[] feld, int offset, long length) : base (feld, offset, length)
        {
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="feld">The feld.</param>
        /// <param name="offset">The offset.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void GetData(byte[] feld, int offset)
        {
            // ISO 639 language (0x0A), teletext (0x56) and subtitling (0x59) descriptors each
            // begin with a 3-letter language code.
            foreach (int languageTag in new[] { 0x0A, 0x56, 0x59 })
            {
                int i = Find(languageTag);
                if (i >= 0 && data[i - 1] >= 3)
                {
                    lang = new string(charData, i, 3);
                    return;
                }
            }
        }

        /// <summary>
        /// Language text that backs the Lang property.
        /// </summary>
        string lang;

        /// <summary>
        /// Read-only from outside; there is no setter, so the value can only come from inside the
        /// class.
        /// </summary>
        public string Lang
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Null when the stream has no language.
                return lang;
            }
        }
    }
}
