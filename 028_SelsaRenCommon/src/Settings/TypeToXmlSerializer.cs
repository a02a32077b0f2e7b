/*
 * Reads or writes a single object of type T as an XML file with XmlSerializer. Deserialize opens
 * an existing file read-only, while Serialize first creates any missing parent directory and then
 * writes the file.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Settings
{
    internal static class TypeToXmlSerializer
    {
        /// <summary>
        /// Deserializes a file to an object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static T Deserialize<T>(string fileName)
        {
            // A null path fails at once with ArgumentNullException, before any file is touched.
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (Stream reader = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        /// <summary>
        /// Serializes an object to a file
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="fileName"></param>
        public static void Serialize<T>(T obj, string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("fileName");

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            string dir = Path.GetDirectoryName(fileName);
            // A bare name such as "settings.xml" has an empty directory part, so nothing is
            // created and the file is written relative to the current directory.
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // FileMode.Create truncates an existing file before writing, so its previous content
            // is replaced rather than merged.
            using (Stream writer = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(writer, obj);
            }
        }
    }
}
