using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// This class manages Encrypting and Decrypting the database usernames and passwords
    /// </summary>
    public class Crypto
    {
        /// <summary>
        /// Constructor of the class
        /// </summary>
        private Crypto()
        {

        }


        /// <summary>
        /// Method for the decrypting input text
        /// </summary>
        /// <param name="data">Text for decryption</param>
        /// <returns>Decrypted data</returns>
        public static string Decrypt(string data)
        {
            return Decrypt(data, Environment.MachineName);
        }

        /// <summary>
        /// Method for the decrypting input text using the key
        /// </summary>
        /// <param name="data">Text for decryption</param>
        /// <param name="keySeed">Key for decryption</param>
        /// <returns>Decrypted data</returns>
        public static string Decrypt(string data, string keySeed)
        {
            if (string.IsNullOrEmpty(data))
                return string.Empty;

            MemoryStream ms = new MemoryStream();

            // Places where the encrypted text is going to be stored
            TripleDES des = TripleDES.Create();

            if (string.IsNullOrEmpty(keySeed))
                keySeed = "KEY_SEED_PLACEHOLDER";

            byte[] desIV = { 101, 112, 86, 120, 131, 84, 85, 129 };
            byte[] desKey = new byte[16];

            for (int i = 0; i < 16; i++)
            {
                if (i < keySeed.Length - 1)
                    desKey[i] = (byte)keySeed[i];
                else
                    desKey[i] = 0;
            }

            des.Key = desKey;
            des.IV = desIV;

            byte[] rawTextStream = Convert.FromBase64String(data);

            using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cs.Write(rawTextStream, 0, rawTextStream.Length);
                cs.Close();
            }

            byte[] decryptedOut = ms.ToArray();

            return Encoding.UTF8.GetString(decryptedOut);
        }

        /// <summary>
        /// Method for the independed machine decrypting input text
        /// </summary>
        /// <param name="data">Text for decryption</param>
        /// <returns>Decrypted data</returns>
        public static string DecryptMachineIndepended(string data)
        {
            return Decrypt(data, string.Empty);
        }

        /// <summary>
        /// Method for the encrypting input text
        /// </summary>
        /// <param name="data">Text for encryption</param>
        /// <returns>Encrypted data</returns>
        public static string Encrypt(string data)
        {
            return Encrypt(data, Environment.MachineName);
        }

        /// <summary>
        /// Method for the encrypting input text using the key
        /// </summary>
        /// <param name="data">Text for encryption</param>
        /// <param name="keySeed">Key for encryption</param>
        /// <returns>Encrypted data</returns>
        public static string Encrypt(string data, string keySeed)
        {
            if (string.IsNullOrEmpty(data))
                return string.Empty;

            MemoryStream ms = new MemoryStream();

            // Places where the encrypted text is going to be stored
            TripleDES des = TripleDES.Create();

            if (string.IsNullOrEmpty(keySeed))
                keySeed = "KEY_SEED_PLACEHOLDER";

            byte[] desIV = { 101, 112, 86, 120, 131, 84, 85, 129 };
            byte[] desKey = new byte[16];

            for (int i = 0; i < 16; i++)
            {
                if (i < keySeed.Length - 1)
                    desKey[i] = (byte)keySeed[i];
                else
                    desKey[i] = 0;
            }

            des.Key = desKey;
            des.IV = desIV;

            byte[] rawTextStream = Encoding.UTF8.GetBytes(data);

            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(rawTextStream, 0, rawTextStream.Length);
                cs.Close();
            }

            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>
        /// Method for the independed machine encrypting input text
        /// </summary>
        /// <param name="data">Text for encryption</param>
        /// <returns>Encrypted data</returns>
        public static string EncryptMachineIndepended(string data)
        {
            return Encrypt(data, string.Empty);
        }
    }
}
