namespace SelsaRen.Common.SC
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// The Crypt class for encrypting and decrypting of text.
    /// </summary>
    /// <remarks>
    /// This is the new version of Crypt class. This version doesn't implement ICryptoService interface
    /// because the interface doesn't include machine independent en/de-cryption.
    /// </remarks>
    public static class Crypto2
    {
        /// <summary>
        /// Decrypt the string
        /// </summary>
        /// <param name="data">The string for decryption</param>
        /// <returns>System.String, the decrypted string</returns>
        public static string Decrypt(string data)
        {
            return Decrypt(data, Environment.MachineName);
        }

        /// <summary>
        /// Decrypt the string
        /// </summary>
        /// <param name="data">The string for decryption</param>
        /// <param name="keySeed">The string for key creation</param>
        /// <returns>System.String, the decrypted string</returns>
        public static string Decrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoDecrypt);
        }

        /// <summary>
        /// Decrypt the string independing of the current machine.
        /// </summary>
        /// <param name="data">The string for decryption</param>
        /// <returns>System.String, the decrypted string</returns>
        public static string DecryptMachineIndepended(string data)
        {
            return Decrypt(data, string.Empty);
        }

        /// <summary>
        /// Does crypto operation
        /// </summary>
        /// <param name="data">Data</param>
        /// <param name="keySeed">Key seed</param>
        /// <param name="handler">Operation handler</param>
        /// <returns>System.String, the encrypted string</returns>
        private static string DoCryptoOperation(string data, string keySeed, CryptoOperationHandler handler)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }
            MemoryStream memoryStream = new MemoryStream();

            SymmetricAlgorithm tripleDES = TripleDES.Create();

            byte[] initKey = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16,
                                          17, 18, 19, 20, 21, 22, 23, 24 };
            byte[] initVector = new byte[] {
				1, 2, 3, 4, 5, 6, 7, 8};

            if (!string.IsNullOrEmpty(keySeed))
            {
                for (int i = 0; i < initKey.Length && i < keySeed.Length; i++)
                {
                    initKey[i] ^= (byte)keySeed[i];
                }
            }

            tripleDES.Key = initKey;
            tripleDES.IV = initVector;

            string returnString = handler(tripleDES, memoryStream, data);

            return returnString;
        }

        private static string DoDecrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
        {
            byte[] textBytes = Convert.FromBase64String(data);
            byte[] byteResult;

            using (var crStream = new CryptoStream(stream, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                crStream.Write(textBytes, 0, textBytes.Length);
                crStream.Close();
            }

            byteResult = stream.ToArray();

            string returnString = Encoding.UTF8.GetString(byteResult);
            return returnString;
        }

        private static string DoEncrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
        {
            byte[] origString = Encoding.UTF8.GetBytes(data);
            using (var crStream = new CryptoStream(stream, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                crStream.Write(origString, 0, origString.Length);
                crStream.Close();
            }
            return Convert.ToBase64String(stream.ToArray());
        }

        /// <summary>
        /// Encrypt the string
        /// </summary>
        /// <param name="data">string for encryption</param>
        /// <returns>System.String, the encrypted string</returns>
        public static string Encrypt(string data)
        {
            return Encrypt(data, Environment.MachineName);
        }

        /// <summary>
        /// Encrypt string
        /// </summary>
        /// <param name="data">The string for encryption</param>
        /// <param name="keySeed">The string for key creation</param>
        /// <returns>System.String, the encrypted string</returns>
        public static string Encrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoEncrypt);
        }

        /// <summary>
        /// Encrypt the string independing of the current machine.
        /// </summary>
        /// <param name="data">string for encryption</param>
        /// <returns>System.String, the encrypted string</returns>
        public static string EncryptMachineIndepended(string data)
        {
            return Encrypt(data, string.Empty);
        }

        private delegate string CryptoOperationHandler(SymmetricAlgorithm alg, MemoryStream stream, string data);
    }
}
