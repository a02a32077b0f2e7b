using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Formatting.Helpers
{
    /// <summary>
    /// Provide helper methods for profile settings
    /// </summary>
    public class ProfileHelper
    {
        #region Public methods
        /// <summary>
        /// Create instance of profile class from specified serialized stream
        /// </summary>
        /// <typeparam name="T">Profile class</typeparam>
        /// <param name="stream">Serialized stream</param>
        /// <returns>Profile class</returns>
        public static T Deserialize<T>(Stream stream)
        {
            // The stream is read to its end but not disposed here, so closing it is left to the
            // caller; any read failure escapes, since only the string overload catches.
            return Deserialize<T>((new StreamReader(stream)).ReadToEnd());
        }

        /// <summary>
        /// Create instance of profile class from specified serialized XML string
        /// </summary>
        /// <typeparam name="T">Profile class</typeparam>
        /// <param name="xml">Serialized XML string</param>
        /// <returns>Profile class</returns>
        public static T Deserialize<T>(string xml)
        {
            // Any failure, including malformed XML or a type mismatch, is logged and turned into
            // default(T), so callers must check for null rather than catch.
            try
            {
                //create new instance of XmlSerializer
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                //create new reader settings instance
                XmlReaderSettings settings = new XmlReaderSettings();

                //dispose string-, and xml readers
                using (StringReader stringReader = new StringReader(xml))
                {
                    // Reader settings are left at their defaults, so DTD and validation behaviour
                    // are those of XmlReaderSettings.
                    using (XmlReader xmlReader = XmlReader.Create(stringReader, settings))
                    {
                        //return deserialized instance
                        return (T)serializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception ex)
            {
                //tracking logger
                FormattingLogger.Instance.Info("Deserialize");
                FormattingLogger.Instance.Exception(ex);

                //return default value
                return default(T);
            }
        }

        /// <summary>
        /// Create instance of profile class from specified serialized XML file
        /// </summary>
        /// <typeparam name="T">Profile class</typeparam>
        /// <param name="fullFileName">Full file path</param>
        /// <returns>Profile class</returns>
        public static T DeserializeFile<T>(string fullFileName)
        {
            // Unlike Deserialize(string), no "Deserialize" info line is logged before the
            // exception here.
            try
            {
                // A missing file is not an error: it yields default(T) without logging.
                if (File.Exists(fullFileName))
                {
                    //create new instance of XmlSerializer
                    XmlSerializer serializer = new XmlSerializer(typeof(T));

                    //dispose of file streams
                    using (FileStream fileStream = new FileStream(fullFileName, FileMode.Open, FileAccess.Read))
                    {
                        //dispose of xml readers
                        using (XmlReader xmlReader = XmlReader.Create(fileStream))
                        {
                            //return deserialized instance
                            return (T)serializer.Deserialize(xmlReader);
                        }
                    }
                }
                else
                {
                    //return default instance
                    return default(T);
                }
            }
            catch (Exception ex)
            {
                // Open or parse failures are logged and swallowed, giving default(T) just as a
                // missing file does.
                FormattingLogger.Instance.Exception(ex);

                //return default class
                return default(T);
            }
        }

        /// <summary>
        /// Export profile to the specified path
        /// </summary>
        /// <param name="profile">Instance of profile class</param>
        /// <param name="type">Type of profile class</param>
        /// <param name="path">Path where profile should be stored</param>
        public static void ExportProfile(object profile, Type type, string path)
        {
            //create file stream
            FileStream fileStream = new FileStream(path, FileMode.Create);

            // The stream is created outside the try, so a failure to create the file throws to the
            // caller, while a serialization failure leaves a truncated or partial file behind
            // after the finally closes it.
            try
            {
                //create xml serializer namespaces without any namespaces
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding
                // the xsi and xsd declarations to the root element.
                ns.Add(string.Empty, string.Empty);

                //create xml serializer for profile type
                XmlSerializer serializer = new XmlSerializer(type);

                //serialize profile instance to the file stream
                serializer.Serialize(fileStream, profile, ns);
            }
            finally
            {
                //close file stream anyway
                fileStream.Close();
            }
        }

        /// <summary>
        /// Import profile instance from the specified path
        /// </summary>
        /// <param name="type">Type of profile class</param>
        /// <param name="path">Path where profile is stored</param>
        /// <returns>Instance of imported profile class, fails to null</returns>
        public static object ImportProfile(Type type, string path)
        {
            // Opening and parsing are split so that only an open failure maps to null; a malformed
            // file still throws to the caller.
            FileStream fileStream;

            try
            {
                //create file stream for the specified path
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            }
            catch
            {
                //return null as no profile was imported
                return null;
            }

            // The finally closes the stream whether deserialization returns or throws.
            try
            {
                //create serializer for the profile
                XmlSerializer serializer = new XmlSerializer(type);

                //deserialize profile class from the file stream
                return serializer.Deserialize(fileStream);
            }
            finally
            {
                //dismiss file stream anyway
                fileStream.Close();
            }
        }

        /// <summary>
        /// Import profile instance from the given xml
        /// </summary>
        /// <param name="type">Type of profile class</param>
        /// <param name="xml">string.</param>
        /// <returns>Instance of imported profile class</returns>
        public static object ImportProfileFromXml(Type type, string xml)
        {
            //create string reader for the given xml
            StringReader reader = new StringReader(xml);

            //create serializer for the profile
            XmlSerializer serializer = new XmlSerializer(type);

            //deserialize profile class from the string reader
            return serializer.Deserialize(reader);
        }

        /// <summary>
        /// Serialize profile object to XML (string)
        /// </summary>
        /// <typeparam name="T">Profile class</typeparam>
        /// <param name="value">Profile object</param>
        /// <returns>Serialized string (empty if value is null)</returns>
        public static string Serialize<T>(T value)
        {
            // A null value gives an empty string, not an XML document, so Deserialize of that
            // result fails and returns default(T).
            try
            {
                //check if value is null
                if (value == null)
                    //return empty string
                    return string.Empty;

                //create new instance of XmlSerializer
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                //initialize xml writer settings
                XmlWriterSettings settings = new XmlWriterSettings();
                // The encoding here only affects the declaration text; a StringWriter reports
                // UTF-16, so the declaration says utf-16 whatever this setting holds.
                settings.Encoding = new UnicodeEncoding(false, false);
                settings.Indent = false;
                // The declaration is kept, so the result always begins with an XML declaration.
                settings.OmitXmlDeclaration = false;

                //dispose of string and xml writers
                using (StringWriter stringWriter = new StringWriter())
                {
                    using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
                    {
                        //serialize instance to xml
                        serializer.Serialize(xmlWriter, value);
                    }

                    //return serialized instance as string
                    return stringWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                //tracking logger
                FormattingLogger.Instance.Info("Serialize");
                // Unlike Deserialize, errors are logged and then rethrown rather than swallowed.
                FormattingLogger.Instance.Exception(ex);

                //rethrow
                throw;
            }
        }

        /// <summary>
        /// Create file with serialized profile object in XML format
        /// </summary>
        /// <typeparam name="T">Profile class</typeparam>
        /// <param name="value">Profile object</param>
        /// <param name="fullFileName">Full file path</param>
        /// <returns>Value that indicates whether file is succesfully created or not</returns>
        public static bool SerializeFile<T>(T value, string fullFileName)
        {
            // Any failure, including an unwritable path, gives false with nothing logged; a
            // failure during serialization can leave a partial file.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StreamWriter streamWriter = new StreamWriter(fullFileName))
                {
                    // StreamWriter writes UTF-8 by default, so the file is UTF-8 XML.
                    serializer.Serialize(streamWriter, value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }
}
