/*
 * The property grid's colour editor for the colours of disc menus and their elements.
 */
using System.Drawing.Design;

namespace TORBENIX.Projects.Design
{
    public class ColorEditorEx : ColorEditor
    {
    }
}
