using System;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.MergeDiff.Utils
{
    /// <summary>
    /// Reads and writes the viewer's settings files as XML.
    /// </summary>
    public static class SerializerHelper
    {
        /// <summary>
        /// Raised with the object about to be saved as sender.
        /// </summary>
        public static event EventHandler OnSaving;

        public static T LoadFromFile<T>(string path)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StreamReader(path))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static T LoadFromFile<T>(string path, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                return LoadFromFile<T>(path);
            }
            catch (Exception exception)
            {
                errorMessage = exception.Message;
                return default(T);
            }
        }

        public static T LoadFromFileContractSerializer<T>(string path, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
                using (var stream = File.OpenRead(path))
                {
                    return (T)serializer.ReadObject(stream);
                }
            }
            catch (Exception exception)
            {
                errorMessage = exception.Message;
                return default(T);
            }
        }

        public static void SaveContractSerializer<T>(string path, T value)
        {
            OnSaving?.Invoke(value, EventArgs.Empty);
            var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
            using (var stream = File.Create(path))
            {
                serializer.WriteObject(stream, value);
            }
        }

        public static void Save<T>(string path, T value)
        {
            OnSaving?.Invoke(value, EventArgs.Empty);
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, value);
            }
        }
    }
}
