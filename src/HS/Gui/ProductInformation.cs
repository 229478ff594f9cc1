namespace HS.Gui
{
    public static class ProductInformation
    {
        public static string Name => "TORBENIX";

        public static string ApplicationName => "TORBENIX";

        /// <summary>The product's help centre (the address its pages link to).</summary>
        public static string HelpbaseUrl => "https://www.helpcenter.example/";
    }
}
