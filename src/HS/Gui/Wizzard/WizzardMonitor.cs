namespace HS.Gui.Wizzard
{
    /// <summary>Values a message wizard records while its pages are filled in.</summary>
    public class WizzardMonitor
    {
        public WizzardParams Params { get; set; } = new WizzardParams();

        public bool XmlSerialize { get; set; } = true;

        public void AddMonitor(string name, string value)
        {
            Params.SetProperty(name, value);
        }
    }
}
