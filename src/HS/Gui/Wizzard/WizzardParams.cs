using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace HS.Gui.Wizzard
{
    /// <summary>Named text values of a wizard page or message (XML-serialisable).</summary>
    public class WizzardParams
    {
        public class Property
        {
            [XmlAttribute] public string Name { get; set; }
            [XmlText] public string Value { get; set; }
        }

        [XmlElement("Property")]
        public List<Property> Items { get; set; } = new List<Property>();

        /// <summary>Sets the value of the name, replacing an earlier one.</summary>
        public void SetProperty(string name, string value)
        {
            Property p = Items.Find(i => i.Name == name);
            if (p == null)
                Items.Add(new Property { Name = name, Value = value });
            else
                p.Value = value;
        }

        /// <summary>The value of the name, or null.</summary>
        public string GetProperty(string name)
        {
            Property p = Items.Find(i => i.Name == name);
            return p == null ? null : p.Value;
        }

        /// <summary>One "name=value" line per property.</summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (Property p in Items)
                text.Append(p.Name).Append('=').Append(p.Value).Append('\n');
            return text.ToString();
        }
    }
}
