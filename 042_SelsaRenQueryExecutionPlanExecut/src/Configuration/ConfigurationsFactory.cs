using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Configuration
{
    /// <summary>
    /// Reads and writes the XML settings files.
    /// </summary>
    public static class ConfigurationsFactory
    {
        public static T LoadFromFile<T>(string path)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StreamReader(path))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Writes the settings to the file and returns the XML written.
        /// </summary>
        public static string Save<T>(string path, T configuration)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, configuration);
                File.WriteAllText(path, writer.ToString());
                return writer.ToString();
            }
        }
    }
}
