using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Encrypts/decrypts data
    /// </summary>
    public static class Crypto2
    {
        /// <summary>
        /// Encrypts data
        /// </summary>
        /// <param name="data">Data to encrypt</param>
        /// <returns>Encrypted data</returns>
        public static string Encrypt(string data)
        {
            return Encrypt(data, System.Environment.MachineName);
        }
        /// <summary>
        /// Decrypts data
        /// </summary>
        /// <param name="data">Data to decrypt</param>
        /// <returns>Decrypted data</returns>
        public static string Decrypt(string data)
        {
            return Decrypt(data, System.Environment.MachineName);
        }

        /// <summary>
        /// Encrypts data independet of machine (same result on all machines)
        /// </summary>
        /// <param name="data">Data to encrypt</param>
        /// <returns>Encrypted data</returns>
        public static string EncryptMachineIndepended(string data)
        {
            return Encrypt(data, string.Empty);
        }

        /// <summary>
        /// Decrypts data independet of machine (same result on all machines)
        /// </summary>
        /// <param name="data">Data to decrypt</param>
        /// <returns>Decrypted data</returns>
        public static string DecryptMachineIndepended(string data)
        {
            return Decrypt(data, string.Empty);
        }

        /// <summary>
        /// Encrypts data and using custom key
        /// </summary>
        /// <param name="data">Data to encrypt</param>
        /// <param name="keySeed">Seed for encryption</param>
        /// <returns>Encrypted data</returns>
        public static string Encrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoEncrypt);
        }
        /// <summary>
        /// Decrypts data and using custom key
        /// </summary>
        /// <param name="data">Data to decrypt</param>
        /// <param name="keySeed">Seed for decryption</param>
        /// <returns>Decrypted data</returns>
        public static string Decrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoDecrypt);
        }

        private delegate string CryptoOperationHandler(SymmetricAlgorithm alg, MemoryStream stream, string data);

        private static string DoCryptoOperation(string data, string keySeed, CryptoOperationHandler handler)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }

            MemoryStream ms = new MemoryStream();
            TripleDES des = TripleDES.Create();

            byte[] IV = new byte[]{ 
                0x65, 0x70, 0x56, 0x78, 0x83, 0x54, 0x55, 0x81 
            };

            byte[] Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_24_BYTES");

            if (!string.IsNullOrEmpty(keySeed))
            {
                for (int i = 0; i < Key.Length; i++)
                {
                    if (i >= keySeed.Length)
                    {
                        break;
                    }
                    Key[i] ^= (byte)keySeed[i];
                }
            }

            des.Key = Key;
            des.IV = IV;

            return handler(des, ms, data);
        }

        private static string DoEncrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
        {
            byte[] clearData = Encoding.UTF8.GetBytes(data);

            using (CryptoStream cp = new CryptoStream(stream, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cp.Write(clearData, 0, clearData.Length);
                cp.Close();
            }

            return Convert.ToBase64String(stream.ToArray());
        }

        private static string DoDecrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
        {
            byte[] clearData = Convert.FromBase64String(data);

            using (CryptoStream cp = new CryptoStream(stream, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cp.Write(clearData, 0, clearData.Length);
                cp.Close();
            }
            byte[] result = stream.ToArray();

            return Encoding.UTF8.GetString(result);
        }
    }
}
