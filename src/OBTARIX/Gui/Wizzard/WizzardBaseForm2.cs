using HS.Gui.Wizzard;

namespace OBTARIX.Gui.Wizzard
{
    /// <summary>
    /// The device product's wizard: the HS wizard engine, whose pages are registered through Handler.
    /// Its header (CaptionPanel), step marker (SetCurrentOption) and button texts are reached from the
    /// pages through WizzardBasePage.
    /// </summary>
    public class WizzardBaseForm2 : WizzardForm
    {
        /// <summary>Registers a page of the wizard.</summary>
        public void Handler(WizzardBasePage page)
        {
            AddPage(page);
        }
    }
}
