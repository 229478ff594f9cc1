using System;
using System.IO;
using System.Xml.Serialization;

namespace DVR.Classes
{
    public static class LocalXmlSerializer
    {
        /// <summary>Reads an object of the type from the XML file (the last argument is the line end the file uses).</summary>
        public static object Load(Type type, string path, string lineEnd)
        {
            using (StreamReader reader = new StreamReader(path))
                return new XmlSerializer(type).Deserialize(reader);
        }

        public static void Save(Type type, object value, string path)
        {
            using (StreamWriter writer = new StreamWriter(path))
                new XmlSerializer(type).Serialize(writer, value);
        }
    }
}
