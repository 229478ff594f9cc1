using HS.Gui;

namespace TORBENIX.GuiTools
{
    public class ApplicationHelp
    {
        /// <summary>Opens the help topic of the application.</summary>
        public void ShowHelpTopic(string topic)
        {
            HelpService.ShowHelp(Support.Application.Name, HelpService.CurrentHelpPath, topic);
        }
    }
}
