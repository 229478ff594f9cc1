namespace TORBENIX.Core
{
    public static class Lib
    {
        /// <summary>The character that ends a line of the support texts before its line feed.</summary>
        public static string AlternatChar => "\r";
    }
}
