namespace TORBENIX.GuiTools
{
    /// <summary>A step of the work a WorkerProcessForm runs.</summary>
    public delegate void WorkerProcessDoWorkHandler();
}
