namespace HS.Gui.Wizzard
{
    /// <summary>The message agent's parameters, shared by the pages of the message wizard.</summary>
    public static class MCAgentWizzard
    {
        public static WizzardParamsMsg agentParameters = new WizzardParamsMsg();
    }
}
