using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.UnitTest.Utility
{
    /// <summary>
    /// XML serialization of the options, layout and session files.
    /// </summary>
    public static class DataSerializer
    {
        public static string Serialize<T>(T data)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, data);
                return writer.ToString();
            }
        }

        public static T Deserialize<T>(string data)
        {
            using (var reader = new StringReader(data))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
