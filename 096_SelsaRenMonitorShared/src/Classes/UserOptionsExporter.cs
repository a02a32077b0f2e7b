/*
 * Turns a value of any type into an XML string with XmlSerializer and back again. The two
 * directions fail differently: Serialize logs the message and rethrows, while Deserialize logs and
 * hands back default(T). A null value serializes to an empty string rather than an XML document.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Monitor.Shared.Classes
{
    public static class UserOptionsExporter
    {
        public static string Serialize<T>(T value)
        {
            try
            {
                if (value == null)
                {
                    return string.Empty;
                }

                var serializer = new XmlSerializer(typeof(T));

                var settings = new XmlWriterSettings
                {
                    Encoding = new UnicodeEncoding(false, false),
                    Indent = false,
                    OmitXmlDeclaration = false
                };

                using (var textWriter = new StringWriter())
                {
                    var xmlWriter = XmlWriter.Create(textWriter, settings);

                    serializer.Serialize(xmlWriter, value);
                    return textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Error("Serialize", ex.Message);
                // The exception still reaches the caller, so a failed export is never mistaken for
                // a document.
                throw;
            }
        }

        public static T Deserialize<T>(string xml)
        {
            try
            {
                var serializer = new XmlSerializer(typeof(T));
                var settings = new XmlReaderSettings();

                using (var textReader = new StringReader(xml))
                {
                    var xmlReader = XmlReader.Create(textReader, settings);
                    return (T) serializer.Deserialize(xmlReader);
                }
            }
            catch (Exception ex)
            {
                SelsaRen.Common.Logging.Logger.Error("Deserialize", ex);
                // Callers cannot tell a failed parse from a real default; a null or malformed
                // string ends here, giving null for reference types such as UserOptions.
                return default(T);
            }
        }
    }
}
