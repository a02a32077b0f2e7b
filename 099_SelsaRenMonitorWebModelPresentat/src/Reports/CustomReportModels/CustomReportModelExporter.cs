/*
 * Turns a CustomReportModel into an XML string and back with XmlSerializer, working only on
 * in-memory strings. Deserialize also runs GenerateJsonData on the rebuilt model before returning
 * it, a step Serialize does not take.
 */
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Web.Model.Util;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Reports.CustomReportModels
{
    public static class CustomReportModelExporter
    {
        public static string Serialize(CustomReportModel model)
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(CustomReportModel));
                // Because the writer is a StringWriter, the XML declaration written here names
                // UTF-16 as the encoding.
                xmlSerializer.Serialize(stringWriter, model);

                return stringWriter.ToString();
            }
        }

        public static CustomReportModel Deserialize(string xml)
        {
            CustomReportModel customReportModel = new CustomReportModel();
            using (StringReader stringReader = new StringReader(xml))
            {
                var serializer = new XmlSerializer(typeof(CustomReportModel));
                // The instance created above is replaced here by the deserialized object.
                customReportModel = (CustomReportModel)serializer.Deserialize(stringReader);
            }
            customReportModel.GenerateJsonData();

            return customReportModel;
        }
    }
}
