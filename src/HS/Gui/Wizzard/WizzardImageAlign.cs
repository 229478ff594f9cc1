namespace HS.Gui.Wizzard
{
    /// <summary>Where the banner image of a wizard stands in its header.</summary>
    public enum WizzardImageAlign
    {
        AlignLeft,
        AlignCenter,
        AlignRight
    }
}
