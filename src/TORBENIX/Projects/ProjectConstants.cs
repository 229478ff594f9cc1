/*
 * Fixed names of a project's files.
 */
namespace TORBENIX.Projects
{
    public static class ProjectConstants
    {
        /// <summary>The layout XML of a menu, in its folder Menus\<menu>\.</summary>
        public const string ProjectMenuXml = "ProjectMenu.xml";
    }
}
