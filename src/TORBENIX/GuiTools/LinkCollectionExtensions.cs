using System.Windows.Forms;

namespace TORBENIX.GuiTools
{
    public static class LinkCollectionExtensions
    {
        /// <summary>Adds the links one by one (LinkCollection has no AddRange in .NET Framework).</summary>
        public static void AddRange(this LinkLabel.LinkCollection links, LinkLabel.Link[] range)
        {
            foreach (LinkLabel.Link link in range)
                links.Add(link);
        }
    }
}
