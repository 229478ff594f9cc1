/*
 * Reads and writes an object graph as an XML file through System.Xml.Serialization.
 */
using System;
using System.IO;

namespace DVR.Basics
{
    public static class XmlSerializer
    {
        public static void SaveData(object obj, string file)
        {
            using (StreamWriter writer = new StreamWriter(file))
                new System.Xml.Serialization.XmlSerializer(obj.GetType()).Serialize(writer, obj);
        }

        /// <param name="extraTypes">Derived types that may stand where a base type is declared; may be null.</param>
        public static object LoadData(string file, Type type, Type[] extraTypes)
        {
            using (StreamReader reader = new StreamReader(file))
                return new System.Xml.Serialization.XmlSerializer(type, extraTypes ?? Type.EmptyTypes).Deserialize(reader);
        }
    }
}
