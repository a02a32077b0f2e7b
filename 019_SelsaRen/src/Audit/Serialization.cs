/*
 * Moves objects to and from XML text or files with XmlSerializer, using the object's runtime type
 * when writing and the requested type T when reading.
 */
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit
{
    public static class Serialization
    {
        #region XML

        public static T FromFile<T>(this string path) where T : class
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // A missing file yields null instead of an exception; errors from an existing file or
            // malformed XML still propagate.
            if (File.Exists(path))
            {
                using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    return (T)serializer.Deserialize(stream);
                }
            }
            return default(T);
        }

        public static T FromXmlString<T>(this string content) where T : class
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));

                using (StringReader reader = new StringReader(content))
                {
                    return (T)serializer.Deserialize(reader);
                }
            }
            catch
            {
                // Logs the whole input string with the target type name, then rethrows the
                // original exception unchanged.
                Logger.Error("Error deserializing string to type {1}: {0}", content, typeof(T).FullName);
                throw;
            }
        }

        public static void ToFile(this object instance, string path)
        {
            // FileMode.Create overwrites any existing file, and the stream is closed even if
            // serialization fails, which can leave a partial file.
            using (FileStream fileStream = new FileStream(path, FileMode.Create))
            {
                // Uses the runtime type, so a derived object is written as its own type, and a
                // null instance throws NullReferenceException.
                var serializer = new XmlSerializer(instance.GetType());
                serializer.Serialize(fileStream, instance);
            }
        }

        public static string ToXmlString(this object instance)
        {
            using (StringWriter sw = new StringWriter())
            {
                var serializer = new XmlSerializer(instance.GetType());
                serializer.Serialize(sw, instance);
                return sw.ToString();
            }
        }
        #endregion



    }
}
