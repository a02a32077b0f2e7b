/*
 * Converts objects to XML with XmlSerializer and back again, using strings, files, or files beside
 * the running assembly. Writers take the serializer type from the instance's runtime type, and
 * readers take it from the type argument T. The file readers return null when the file does not
 * exist. FromFileLockWait polls until no other handle holds the file and then hands off to
 * FromFile.
 */
using System.IO;
using System.Xml.Serialization;
using System.Reflection;

namespace DependencyExplorer.Integration
{
    public static class Serialization
    {
        /// <summary>
        /// Calling GetType on a null instance throws NullReferenceException before any XML is
        /// written.
        /// </summary>
        public static string ToXmlString(this object instance)
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                var serializer = new XmlSerializer(instance.GetType());
                serializer.Serialize(stringWriter, instance);
                return stringWriter.ToString();
            }
        }

        public static T FromXmlString<T>(this string content) where T : class
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(T));
            using (StringReader sr = new StringReader(content))
            {
                return (T)deserializer.Deserialize(sr);
            }
        }

        public static void ToFile(this object instance, string path)
        {
            // FileMode.Create truncates an existing file, so a shorter document leaves none of the
            // old bytes behind.
            using (FileStream stream = new FileStream(path, FileMode.Create))
            {
                var serializer = new XmlSerializer(instance.GetType());
                serializer.Serialize(stream, instance);
            }
        }

        /// <summary>
        /// Polls every 200 ms for as long as the file exists and cannot be opened exclusively, with
        /// no upper limit; if the file disappears meanwhile, the loop ends and FromFile returns
        /// null.
        /// </summary>
        public static T FromFileLockWait<T>(string path) where T : class
        {
            while (System.IO.File.Exists(path) && IsFileLocked(path))
            {
                System.Threading.Thread.Sleep(200);
            }

            return FromFile<T>(path);
        }

        /// <summary>
        /// Any IOException counts as locked, and FileNotFoundException is one, so a missing file
        /// also reports true; UnauthorizedAccessException is not an IOException and propagates.
        /// </summary>
        public static bool IsFileLocked(string file)
        {
            try
            {
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    // if ok...
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
        }

        public static T FromFile<T>(string path) where T : class
        {
            XmlSerializer deserializer = new XmlSerializer(typeof(T));
            if (System.IO.File.Exists(path))
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    return (T)deserializer.Deserialize(stream);
                }
            }
            // T is constrained to class, so this is null.
            return default(T);
        }

        public static void ToLocalFile(this object instance, string executingAssemblyLocationRelativePath)
        {
            // For "Database.xml" this gives the assembly's folder plus "Database.xml"; an absolute
            // argument comes back from Path.Combine unchanged.
            string xmlPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), executingAssemblyLocationRelativePath);
            ToFile(instance, xmlPath);
        }

        public static T FromLocalFile<T>(string executingAssemblyLocationRelativePath) where T : class
        {
            string xmlPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), executingAssemblyLocationRelativePath);
            return FromFile<T>(xmlPath);
        }
    }
}
