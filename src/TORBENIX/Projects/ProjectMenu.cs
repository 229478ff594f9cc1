/*
 * A menu layout registered with a project (Project.AppendProjectMenu): its name under the project
 * folder, whether it is shown, and its layout XML file.
 */
using System.Xml.Serialization;

namespace TORBENIX.Projects
{
    public class ProjectMenu
    {
        public ProjectMenu()
        {
        }

        public ProjectMenu(string name, bool visible, string layoutFile)
        {
            Name = name;
            Visible = visible;
            LayoutFile = layoutFile;
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool Visible { get; set; }

        [XmlAttribute]
        public string LayoutFile { get; set; }
    }
}
