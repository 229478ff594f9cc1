namespace TORBENIX.Database
{
    /// <summary>Where a project keeps its database.</summary>
    public enum Location
    {
        localHDD,
        database,
        file
    }
}
