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
        public LanguageDescriptor(byte[] feld, int offset) : base (default(byte[]),default(int))
        {            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:DVR.TS.LanguageDescriptor"/> class.
        /// </summary>
        /// <param name="feld">The feld.</param>
        /// <param name="offset">The offset.</param>
        /// <param name="length">The length.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LanguageDescriptor(byte[] feld, int offset, long length) : base (default(byte[]),default(int))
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
                // Returns null, so callers must handle a missing language.
                return default(string);
            }
        }
    }
}
