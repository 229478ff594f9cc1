namespace TORBENIX.GuiTools
{
    /// <summary>The icon of a message of the editor.</summary>
    public enum MessageIcon
    {
        Info,
        Warning
    }
}
