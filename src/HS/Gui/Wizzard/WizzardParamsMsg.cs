namespace HS.Gui.Wizzard
{
    /// <summary>The parameters of a support message: its properties and the monitored values (XML-serialisable).</summary>
    public class WizzardParamsMsg
    {
        public WizzardMonitor Monitor { get; set; } = new WizzardMonitor();

        public WizzardParams Properties { get; set; } = new WizzardParams();

        /// <summary>Drops the monitored values.</summary>
        public void ResetMoniterParams()
        {
            Monitor.Params = new WizzardParams();
        }
    }
}
