using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;

namespace SelsaRen.ExecutionPlanModel.Model
{
    /// <summary>
    /// Used for serialization of options class, options serialized to XML by using this class will always be up to date by structure
    /// </summary>
    internal class OptionsSerializer
    {
        /// <summary>
        /// Serialize provided options to xml string
        /// </summary>
        /// <param name="value">Options to serialize</param>
        /// <returns>Serialized options</returns>
        public static string Serialize<T>(T value)
        {
            try
            {
                // Null gives an empty string. ApplicationOptions.Save then fails in LoadXml and
                // returns an error instead of writing an empty file.
                if (value == null)
                {
                    return string.Empty;
                }

                var formatter = new XmlSerializer(typeof(T));

                // The XML declaration is kept and no indentation is added.
                var settings = new XmlWriterSettings
                {
                    Encoding = new UnicodeEncoding(false, false),
                    Indent = false,
                    OmitXmlDeclaration = false
                };

                using (var textWriter = new StringWriter())
                {
                    // The writer is disposed before the text is read, so all of its output has
                    // been flushed into the StringWriter.
                    using (var xmlWriter = XmlWriter.Create(textWriter, settings))
                    {
                        formatter.Serialize(xmlWriter, value);
                    }

                    return textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Serialize", ex.Message);
                // Rethrown after logging, so callers still see the failure; Save turns it into an
                // error message.
                throw;
            }
        }

        /// <summary>
        /// Deserialize provided xml string to options object
        /// </summary>
        /// <param name="xml">Serialized options</param>
        /// <returns>Deserialized options, or default value if deserialization fails</returns>
        public static T Deserialize<T>(string xml)
        {
            try
            {
                var formatter = new XmlSerializer(typeof(T));
                var settings = new XmlReaderSettings();
                using (var textReader = new StringReader(xml))
                {
                    using (var xmlReader = XmlReader.Create(textReader, settings))
                    {
                        // Every failure, including malformed XML or an empty string, ends in the
                        // catch below.
                        return (T)formatter.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Deserialize", ex);
                // For classes this is null, so callers must supply a fallback, as
                // ApplicationOptions.Load does with ??.
                return default(T);
            }
        }
    }
}
