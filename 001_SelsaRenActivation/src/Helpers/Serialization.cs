using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;

namespace SelsaRen.Activation.Helpers
{
    public static class Serialization
    {
        /// <summary>
        /// Serializes object into bytes array.
        /// </summary>
        /// Object to serialize.
        /// Byte array with serialized data.
        public static byte[] Serialize(this Object value)
        {
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            var memoryStream = new MemoryStream();
            binaryFormatter.Serialize(memoryStream, value);

            return memoryStream.GetBuffer();
        }

        /// <summary>
        /// Deserializes bytes array into an object.
        /// </summary>
        /// Data to deserialize into an object.
        /// Deserialized object.
        /// If serialized data is null, returns null.
        public static T Deserialize<T>(this byte[] value) where T : class
        {
            if (value == null)
            {
                return null;
            }

            var memoryStream = new MemoryStream(value);
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            return (T)binaryFormatter.Deserialize(memoryStream);
        }

        /// <summary>
        /// Serializes object into bytes array and encrypts
        /// data.
        /// </summary>
        /// Object to serialize.
        /// Encrypted byte array with serialized data.
        public static byte[] CryptoSerialize(this Object value)
        {
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            var memoryStream = new MemoryStream();
            binaryFormatter.Serialize(memoryStream, value);

            return ProtectedEncryption.Encrypt(memoryStream.GetBuffer());
        }

        /// <summary>
        /// Decrypts bytes array and deserializes it into an object.
        /// </summary>
        /// Array with serialized data that should be 
        /// decrypted and deserialized.
        /// Deserialized object.
        /// If serialized data is null, returns null.
        public static T CryptoDeserialize<T>(this byte[] value) where T : class
        {
            if (value == null)
            {
                return null;
            }

            var decryptedData = ProtectedEncryption.Decrypt(value);

            var memoryStream = new MemoryStream(decryptedData);
            var binaryFormatter = new BinaryFormatter();
            binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            return (T)binaryFormatter.Deserialize(memoryStream);
        }
    }
}
