/*
 * Severity that MessageDialog maps to the information, warning or error icon.
 */
namespace HS.Gui
{
    public enum DialogType
    {
        Information,
        Warning,
        Error
    }
}
