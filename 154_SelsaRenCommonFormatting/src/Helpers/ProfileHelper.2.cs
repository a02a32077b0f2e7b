using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// Provides immediate possibility for serializing/deserializing profiles
    /// </summary>
    /// <exclude/>
    public class ProfileHelper
    {
        /// <summary>
        /// Imports the project profile from given path.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="path">The path.</param>
        /// <returns>instance of approperiate profile deserialized from given path</returns>
        public static object ImportProfile(Type type, string path)
        {
            // A file that cannot be opened for any reason yields null rather than an exception.
            FileStream stream;
            try
            {
                stream = new FileStream(path, FileMode.Open, FileAccess.Read);
            }
            catch (Exception)
            {
                return null;
            }

            try
            {
                XmlSerializer serializer = new XmlSerializer(type);
                // Deserialization errors are not caught here, so malformed XML reaches the caller;
                // the stream is still closed in the finally block.
                object obj = serializer.Deserialize(stream);
                return obj;
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Exports the project profile to given path.
        /// </summary>
        /// <param name="profile">Profile to export</param>
        /// <param name="type">The type.</param>
        /// <param name="path">The path.</param>
        public static void ExportProfile(object profile, Type type, string path)
        {
            // FileMode.Create truncates an existing file before serializing, so a failed serialize
            // leaves it empty or partial.
            FileStream stream = new FileStream(path, FileMode.Create);
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // An empty prefix mapping stops the serializer from writing the default xsi and
                // xsd namespace declarations on the root element.
                ns.Add(string.Empty, string.Empty);

                XmlSerializer serializer = new XmlSerializer(type);
                serializer.Serialize(stream, profile, ns);
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Imports the project profile from xml string.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="xml">The xml.</param>
        /// <returns>instance of approperiate profile deserialized from xml string</returns>
        public static object ImportProfileFromXml(Type type, string xml)
        {
            StringReader reader = new StringReader(xml);
            XmlSerializer serializer = new XmlSerializer(type);
            object obj = serializer.Deserialize(reader);
            return obj;
        }

        /// <summary>
        /// Serializes the specified value.
        /// </summary>
        /// <typeparam name="T">object to serialize</typeparam>
        /// <param name="value">The value.</param>
        /// <returns>xml string from serialized object</returns>
        public static string Serialize<T>(T value)
        {
            try
            {
                if (value == null)
                {
                    // A null value gives an empty string, not an XML document, so Deserialize on
                    // that result fails and returns default.
                    return string.Empty;
                }
                var xmlSerializer = new XmlSerializer(typeof(T));
                var settings = new XmlWriterSettings
                {
                    Encoding = new UnicodeEncoding(false, false),
                    Indent = false,
                    OmitXmlDeclaration = false
                };

                using (var textWriter = new StringWriter())
                {
                    using (var xmlWriter = XmlWriter.Create(textWriter, settings))
                    {
                        xmlSerializer.Serialize(xmlWriter, value);
                    }
                    return textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                FormattingLogger.Instance.Info("Serialize");
                FormattingLogger.Instance.Exception(ex);
                // Logs the failure and then rethrows; Deserialize below swallows errors instead.
                throw;
            }
        }

        /// <summary>
        /// Deserializes the specified stream.
        /// </summary>
        /// <typeparam name="T">Object to deserialize</typeparam>
        /// <param name="stream">The stream.</param>
        /// <returns>deserialized object</returns>
        public static T Deserialize<T>(Stream stream)
        {
            StreamReader sr = new StreamReader(stream);
            // Reads the whole stream into memory and goes through the string overload, so errors
            // are logged and give default(T).
            return Deserialize<T>(sr.ReadToEnd());
        }

        /// <summary>
        /// Deserializes the specified XML.
        /// </summary>
        /// <typeparam name="T">Object to deserialize</typeparam>
        /// <param name="xml">The XML.</param>
        /// <returns>deserialized object</returns>
        public static T Deserialize<T>(string xml)
        {
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                var settings = new XmlReaderSettings();

                using (var textReader = new StringReader(xml))
                {
                    using (var xmlReader = XmlReader.Create(textReader, settings))
                    {
                        return (T)xmlSerializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception ex)
            {
                FormattingLogger.Instance.Info("Deserialize");
                FormattingLogger.Instance.Exception(ex);
                // Any failure, including null input or bad XML, returns default(T) after logging.
                return default(T);
            }
        }

        /// <summary>
        /// Serializes the file.
        /// </summary>
        /// <typeparam name="T">Object to serialize to file</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="fullFileName">Full name of the file.</param>
        public static bool SerializeFile<T>(T value, string fullFileName)
        {
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                using (var textWriter = new StreamWriter(fullFileName))
                {
                    xmlSerializer.Serialize(textWriter, value);
                }
                return true;
            }
            catch
            {
                // Every exception is swallowed; callers only learn of failure through the false
                // result.
                return false;
            }
        }

        /// <summary>
        /// Deserializes the file.
        /// </summary>
        /// <typeparam name="T">Object to deserialize</typeparam>
        /// <param name="fullFileName">Full name of the file.</param>
        /// <returns>deserialized object</returns>
        public static T DeserializeFile<T>(string fullFileName)
        {
            try
            {
                if (File.Exists(fullFileName))
                {
                    var xmlSerializer = new XmlSerializer(typeof(T));
                    using (var fileStream = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
                    {
                        using (var xmlReader = XmlReader.Create(fileStream))
                        {
                            return (T)xmlSerializer.Deserialize(xmlReader);
                        }
                    }
                }

                // A missing file is not an error: it returns default(T) without logging.
                return default(T);
            }
            catch (Exception ex)
            {
                FormattingLogger.Instance.Exception(ex);
            }
            return default(T);
        }
    }
}
