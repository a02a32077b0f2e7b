using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SelsaRen.Common.Logging;

namespace SelsaRen.Manage.Shared.Classes
{
    /// <summary>
    /// Generic class for serializing and deserializing
    /// </summary>
    public static class GenericDataContractSerializer
    {
        #region Public methods

        /// <summary>
        /// This method is used to deserialize a storage file
        /// </summary>
        /// <param name="path">The file to deserialize from</param>
        /// <typeparam name="T">The generic type for the generic collection</typeparam>
        /// <returns>Generic collections, consisting of desired type</returns>
        public static List<T> DeserializeEncrypted<T>(string path) where T : EncryptedSerializer<T>
        {
            List<byte[]> serviceConfigurations = new List<byte[]>();

            using (Stream stremReader = File.Open(path, FileMode.Open))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new ByteArrayBinder();
                serviceConfigurations = (List<byte[]>)formatter.Deserialize(stremReader);
            }

            var configurations = new List<T>();
            foreach (var serviceConfiguration in serviceConfigurations)
            {
                configurations.Add(EncryptedSerializer<T>.FromEncryptedByteArray(serviceConfiguration));
            }

            return configurations;
        }

        /// <summary>
        /// This method is used to deserialize a storage file
        /// </summary>
        /// <param name="path">The file to deserialize from</param>
        /// <typeparam name="T">The generic type for the generic collection</typeparam>
        /// <returns>Generic collections, consisting of desired type</returns>
        public static T DeserializeEncryptedSingle<T>(string path) where T : EncryptedSerializer<T>
        {
            byte[] byteArray = null;

            using (Stream stremReader = File.Open(path, FileMode.Open))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Binder = new ByteArrayBinder();
                byteArray = (byte[])formatter.Deserialize(stremReader);

                return EncryptedSerializer<T>.FromEncryptedByteArray(byteArray);
            }
        }

        /// <summary>
        /// This method is used to serialize a generic type
        /// </summary>
        /// <param name="configurations">List of T objects to serialize</param>
        /// <param name="path">The file to serialize to</param>
        /// <typeparam name="T">The generic type for the generic collection</typeparam>
        public static void SerializeEncrypted<T>(IEnumerable<T> configurations, string path)
             where T : EncryptedSerializer<T>
        {
            List<byte[]> serviceConfigurations = new List<byte[]>();
            foreach (T tConfiguration in configurations)
            {
                serviceConfigurations.Add(EncryptedSerializer<T>.ToEncryptedByteArray(tConfiguration));
            }

            string directoryPath = Path.GetDirectoryName(path);

            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            using (Stream stremReader = File.Open(path, FileMode.Create))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stremReader, serviceConfigurations);
            }

        }

        /// <summary>
        /// This method is used to serialize a generic type
        /// </summary>
        /// <param name="obj">Object T to serialize</param>
        /// <param name="path">The file to serialize to</param>
        /// <typeparam name="T">The generic type for the generic collection</typeparam>
        public static void SerializeEncryptedSingle<T>(T obj, string path)
            where T : EncryptedSerializer<T>
        {
            byte[] byteArray = EncryptedSerializer<T>.ToEncryptedByteArray(obj);

            string directoryPath = Path.GetDirectoryName(path);

            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            using (Stream stremReader = File.Open(path, FileMode.Create))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stremReader, byteArray);
            }

        }
        #endregion

        #region Data contract methods

        /// <summary>
        /// This method is used to deserialize a data contract storage file
        /// </summary>
        /// <param name="path">The file to deserialize from</param>
        /// <returns>List of T objects</returns>
        public static List<T> Deserialize<T>(string path)
        {
            using (FileStream stremReader = File.Open(path, FileMode.Open))
            {
                DataContractSerializer dse = new DataContractSerializer(typeof(List<T>));
                var configurations = (List<T>)dse.ReadObject(stremReader);
                return configurations;
            }

        }

        /// <summary>
        /// This method is used to serialize objects with the data contract serializer
        /// </summary>
        /// <param name="configurations">Objects to serialize</param>
        /// <param name="path">The file to serialize to</param>
        public static void Serialize<T>(IEnumerable<T> configurations, string path)
        {
            using (FileStream stremWriter = File.Open(path, FileMode.Create))
            {
                DataContractSerializer dse = new DataContractSerializer(typeof(List<T>));
                dse.WriteObject(stremWriter, configurations);
            }
        }
        #endregion

        /// <summary>
        /// Restricts binary deserialization to byte arrays and lists of byte arrays
        /// </summary>
        private sealed class ByteArrayBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == typeof(byte[]) || type == typeof(List<byte[]>))
                {
                    return type;
                }

                throw new SerializationException("Unexpected type in serialized data: " + typeName);
            }
        }
    }
}
