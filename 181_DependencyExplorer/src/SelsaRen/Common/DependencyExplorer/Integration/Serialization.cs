using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace SelsaRen.Common.DependencyExplorer.Integration
{
    /// <summary>
    /// Serialization helper class to enable fast serialization and deserialization of entities
    /// </summary>
    public static class Serialization
    { 
        public static T FromFile<T>(string path) where T : class
        {
            //open file stream
            XmlSerializer reader = new XmlSerializer(typeof(T));
            // A missing file yields null rather than an exception, so callers must check for null.
            if (File.Exists(path) == true)
            {
                using (System.IO.FileStream file = new System.IO.FileStream (path, FileMode.Open, FileAccess.Read))
                {
                    //deserialize the table from the file stream
                    return (T)reader.Deserialize(file);
                };
            }
            return null;
        }

        public static T FromFileLockWait<T>(string path) where T : class
        {
            // Waits without a timeout: if another process keeps the file open, or the file is held
            // for any other IOException reason, this never returns.
            while (File.Exists(path) && IsFileLocked(path))
                System.Threading.Thread.Sleep(200);

            // The lock can be taken again between the check and this read.
            return FromFile<T>(path);
        }

        /// <summary>
        /// Fast loading from a xml file located in the executing assembly location
        /// </summary>
        public static T FromLocalFile<T>(string executingAssemblyLocationRelativePath) where T : class
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), executingAssemblyLocationRelativePath);
            return FromFile<T>(path);
        }

        /// <summary>
        /// Deserialize object from xml string
        /// </summary>
        public static T FromXmlString<T>(this string content) where T : class
        {
            XmlSerializer reader = new XmlSerializer(typeof(T));
            using (StringReader file = new StringReader(content))
            {
                //deserialize the table from the file stream
                return (T)reader.Deserialize(file);
            }
        }

        /// <summary>
        /// Opening with FileShare.None fails if any other handle is open, which is treated as
        /// locked.
        /// </summary>
        public static bool IsFileLocked(string file)
        {
            try
            {
                // A missing file throws FileNotFoundException, an IOException, so it is reported
                // as locked as well.
                using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            }
            catch (IOException)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Serialize object to a file
        /// </summary>
        public static void ToFile(this object instance, string path)
        {
            // FileMode.Create truncates an existing file, so a reader seeing it mid-write may get
            // partial XML.
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                // The runtime type is used, so derived instances serialize with their own members
                // and must be read back as that type.
                XmlSerializer writer = new XmlSerializer(instance.GetType());
                writer.Serialize(file, instance);
            };
        }

        /// <summary>
        /// Fast saving to a xml file located in the executing assembly location
        /// </summary>
        public static void ToLocalFile(this object instance, string executingAssemblyLocationRelativePath)
        {
            string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), executingAssemblyLocationRelativePath);
            instance.ToFile(path);
        }

        /// <summary>
        /// Serialize object to xml string
        /// </summary>
        public static string ToXmlString(this object instance)
        {
            using (StringWriter file = new StringWriter())
            {
                XmlSerializer writer = new XmlSerializer(instance.GetType());
                writer.Serialize(file, instance);
                // The StringWriter produces a UTF-16 XML declaration regardless of how the string
                // is later stored.
                return file.ToString();
            }
        }
    }

}
