/*
 * Text formatting with named tokens.
 */
namespace DVR.Basics
{
    public static class Encoding
    {
        /// <summary>Replaces each token in format by the text of the value at the same index; null gives "".</summary>
        public static string Translate(string format, string[] tokens, object[] values)
        {
            for (int n = 0; n < tokens.Length; n++)
                format = format.Replace(tokens[n], values[n]?.ToString() ?? "");
            return format;
        }
    }
}
