/*
 * Extension helpers for turning objects into stored form and back. The XML pair uses XmlSerializer
 * with the object's runtime type when writing and the requested type T when reading, either to a
 * string or to a file, with variants taking a path relative to the folder of the assembly holding
 * this class. The crypto pair serializes with BinaryFormatter into a memory stream and passes the
 * bytes through CryptoHelper, reversing both steps when reading.
 */
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace SelsaRen.Comply.Shared.Helpers
{
    public static class Serialization
    {
        public static byte[] CryptoSerialize(this object value)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream memory = new MemoryStream();
            formatter.Serialize(memory, value);
            // GetBuffer returns the stream's whole internal array, which can be longer than the
            // bytes actually serialized.
            return CryptoHelper.CryptBuffer(memory.GetBuffer());
        }

        public static T CryptoDeserialize<T>(this byte[] value)
            where T : class
        {
            // A null input gives null rather than an exception.
            if (value == null)
                return default(T);

            var buffer = CryptoHelper.DecryptBuffer(value);

            MemoryStream memory = new MemoryStream(buffer);
            BinaryFormatter formatter = new BinaryFormatter();
            return (T)formatter.Deserialize(memory);
        }

        public static string ToXmlString(this object instance)
        {
            using (StringWriter w = new StringWriter())
            {
                // Uses the runtime type, so a derived instance is written with its own members;
                // reading back needs a T that accepts that type.
                XmlSerializer serializer = new XmlSerializer(instance.GetType());
                serializer.Serialize(w, instance);
                return w.ToString();
            }
        }

        public static T FromXmlString<T>(this string content) where T : class
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader r = new StringReader(content))
            {
                return (T)serializer.Deserialize(r);
            }
        }

        public static void ToFile(this object instance, string path)
        {
            // FileMode.Create replaces any existing file of that name.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                XmlSerializer serializer = new XmlSerializer(instance.GetType());
                serializer.Serialize(stream, instance);
            }
        }

        public static T FromFile<T>(string path)
            where T: class
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            // A missing file gives null instead of throwing; the serializer is built before this
            // check.
            if (!File.Exists(path))
                return null;

            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return (T)serializer.Deserialize(stream);
            }
        }

        public static void ToLocalFile(this object instance, string executingAssemblyLocationRelativePath)
        {
            // GetExecutingAssembly is the assembly containing this class, so the path is relative
            // to its folder, not to the caller's.
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), executingAssemblyLocationRelativePath);
            ToFile(instance, path);
        }

        public static T FromLocalFile<T>(string executingAssemblyLocationRelativePath)
            where T : class
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), executingAssemblyLocationRelativePath);
            return FromFile<T>(path);
        }
    }
}
