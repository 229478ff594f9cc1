/*
 * Supplies the default application icon and the product's application name.
 */
using System.Drawing;

namespace HS.Gui
{
    public static class LayoutService
    {
        public static Icon Icon => SystemIcons.Application;

        public static string ApplicationName => ProductInformation.ApplicationName;
    }
}
