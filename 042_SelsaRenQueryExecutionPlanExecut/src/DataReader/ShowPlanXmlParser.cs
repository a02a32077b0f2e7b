using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.DataReader
{
    /// <summary>
    /// Reads a showplan XML document into the plan model and writes it back.
    /// </summary>
    public static class ShowPlanXmlParser
    {
        public static T LoadXML<T>(string xml) where T : class
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static string Serialize(ShowPlanXML plan)
        {
            var serializer = new XmlSerializer(typeof(ShowPlanXML));
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, plan);
                return writer.ToString();
            }
        }
    }
}
