/*
 * Gives data contract types a way to turn themselves into AES-encrypted bytes and back. A static
 * constructor derives the key and IV from fixed constants with Rfc2898DeriveBytes, so every T
 * encrypts with the same key and IV. Writing serializes straight into a CryptoStream. Reading
 * decrypts into memory, passes the XML text through UpdateNamespace, and only then deserializes.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using SelsaRen.Common.Logging;

namespace SelsaRen.Ssc.Communication
{
    [DataContract]
    public abstract class EncryptedSerializer<T>
    {
        private const string PASSWORD = "<encryption-password>";
        private const string SALT = "<encryption-salt>";

        private static byte[] IV;
        private static byte[] Key;

        /// <summary>
        /// The two GetBytes calls continue one derived stream, so Key is the first 16 bytes and IV
        /// the next 16, which gives 128-bit AES. The salt bytes come from Encoding.Default, so they
        /// depend on that encoding.
        /// </summary>
        static EncryptedSerializer()
        {
            var saltBytes = Encoding.Default.GetBytes(SALT);
            var passwordDeriveBytes = new Rfc2898DeriveBytes(PASSWORD, saltBytes);

            Key = passwordDeriveBytes.GetBytes(128 / 8);
            IV = passwordDeriveBytes.GetBytes(128 / 8);
        }

        public static T FromEncryptedByteArray(byte[] data)
        {
            T obj = default(T);

            using (AesCryptoServiceProvider provider = new AesCryptoServiceProvider())
            {
                using (MemoryStream destination = new MemoryStream(data))
                {
                    using (CryptoStream source = new CryptoStream(destination, provider.CreateDecryptor(Key, IV), CryptoStreamMode.Read))
                    {
                        // The whole plaintext is buffered so it can be rewritten as text before
                        // the serializer reads it.
                        MemoryStream copiedSource = new MemoryStream();
                        source.CopyTo(copiedSource);

                        copiedSource = UpdateNamespace(copiedSource.ToArray());

                        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                        obj = (T)serializer.ReadObject(copiedSource);
                    }
                }
            }

            return obj;
        }

        public static byte[] ToEncryptedByteArray(T obj)
        {
            using (AesCryptoServiceProvider provider = new AesCryptoServiceProvider())
            {
                using (MemoryStream destination = new MemoryStream())
                {
                    using (CryptoStream source = new CryptoStream(destination, provider.CreateEncryptor(Key, IV), CryptoStreamMode.Write))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                        serializer.WriteObject(source, obj);
                    }

                    // ToArray is read only after the CryptoStream is disposed, which flushes the
                    // final padded block; ToArray still works on the closed MemoryStream.
                    return destination.ToArray();
                }
            }
        }

        public static MemoryStream UpdateNamespace(byte[] input)
        {
            StreamReader dataReader = new StreamReader(new MemoryStream(input));      
            MemoryStream dataStream = new MemoryStream();
            StreamWriter dataWriter = new StreamWriter(dataStream);

            string updatedData = UpdateNamespace(dataReader.ReadToEnd());
            dataWriter.Write(updatedData);

            dataWriter.Flush();
            // Rewinds so ReadObject starts at the first byte instead of the end of what was just
            // written.
            dataStream.Seek(0, SeekOrigin.Begin);

            return dataStream;
        }

        private static string UpdateNamespace(string data)
        {
            return data.Replace("SelsaRen", "SelsaRen");
        }
    }
}
