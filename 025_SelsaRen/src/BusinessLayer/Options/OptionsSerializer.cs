/*
 * Converts a value to an XML string and back with an XmlSerializer for type T. Serialize returns
 * an empty string for null, and on failure logs the message and rethrows. Deserialize instead logs
 * and returns default(T), so its callers get null or zero rather than an exception.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.BusinessLayer.Options
{
    internal class OptionsSerializer
    {
        public static string Serialize<T>(T value)
        {
            try
            {
                if (value == null)
                {
                    return string.Empty;
                }
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = new UnicodeEncoding(false, false);
                // With indentation off the XML comes out on one line, and the declaration is kept
                // at its head.
                settings.Indent = false;
                settings.OmitXmlDeclaration = false;
                // The XmlWriter is disposed before ToString is called so that its buffered output
                // is flushed into the StringWriter; reading the text inside the inner using block
                // could miss the tail.
                using (StringWriter textWriter = new StringWriter())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
                    {
                        xmlSerializer.Serialize(xmlWriter, value);
                    }
                    return textWriter.ToString();
                }
            }
            catch (Exception exception)
            {
                SelsaRen.Common.Logging.Logger.Error("Serialize", exception.Message);
                throw;
            }
        }

        public static T Deserialize<T>(string xml)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                XmlReaderSettings settings = new XmlReaderSettings();
                // A null xml makes StringReader throw, which the catch below turns into
                // default(T).
                using (StringReader textReader = new StringReader(xml))
                {
                    using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
                    {
                        return (T)xmlSerializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception exception)
            {
                SelsaRen.Common.Logging.Logger.Error("Deserialize", exception);
                return default(T);
            }
        }

    }
}
