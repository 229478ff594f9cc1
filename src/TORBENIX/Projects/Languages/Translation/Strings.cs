/*
 * The English texts of the project model's messages.
 */
namespace TORBENIX.Projects.Languages.Translation
{
    public static class Strings
    {
        public static string Error => "Error";
    }
}
