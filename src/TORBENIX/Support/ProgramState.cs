namespace TORBENIX.Support
{
    /// <summary>State of the program's update: a normal download, a patch (with .shl part) or failed.</summary>
    public enum ProgramState
    {
        Normal,
        Patch1,
        Error
    }
}
