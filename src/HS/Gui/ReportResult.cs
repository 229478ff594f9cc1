namespace HS.Gui
{
    /// <summary>Whether a shown error is also reported.</summary>
    public enum ReportResult
    {
        No,
        Yes
    }
}
