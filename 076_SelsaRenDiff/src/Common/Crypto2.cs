/*
 * Encrypts strings with TripleDES to Base64 and decrypts Base64 back to UTF-8 text. The public
 * overloads pick a key seed, which is the machine name, a caller's seed or an empty one.
 * DoCryptoOperation builds the key from that seed, then passes the algorithm and a new
 * MemoryStream to DoEncrypt or DoDecrypt through CryptoOperationHandler. Decryption works only
 * with a seed that produces the same key bytes that encryption used.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.Diff.Common
{
    public static class Crypto2
    {
        private delegate string CryptoOperationHandler(SymmetricAlgorithm des, MemoryStream stream, string data);

        public static string Decrypt(string data)
        {
            return Decrypt(data, Environment.MachineName);
        }
        public static string Decrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoDecrypt);
        }
        public static string DecryptMachineIndepended(string data)
        {
            return Decrypt(data, string.Empty);
        }
        public static string Encrypt(string data)
        {
            return Encrypt(data, Environment.MachineName);
        }
        public static string Encrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoEncrypt);
        }
        public static string EncryptMachineIndepended(string data)
        {
            return Encrypt(data, string.Empty);
        }

        private static string DoCryptoOperation(string data, string keySeed, CryptoOperationHandler handler)
        {
            // Null or empty input returns an empty string without running the cipher, so empty
            // text round-trips to empty.
            if (string.IsNullOrEmpty(data))
                return string.Empty;

            MemoryStream ms = new MemoryStream();

            // Places where the encrypted text is going to be stored
            TripleDES des = TripleDES.Create();

            byte[] desIV = { 101, 112, 86, 120, 131, 84, 85, 129 };
            byte[] desKey = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24 };

            // The low byte of each seed character is XORed into the key byte at the same position,
            // and characters past the 24th are ignored. With seed "AB", byte 0 becomes 1^65=64 and
            // byte 1 becomes 2^66=64.
            if (!string.IsNullOrEmpty(keySeed))
            {
                for (int i = 0; i < desKey.Length; i++)
                {
                    if (i >= keySeed.Length)
                        break;
                    desKey[i] ^= (byte)keySeed[i];
                }
            }

            des.Key = desKey;
            des.IV = desIV;

            return handler(des, ms, data);
        }

        private static string DoDecrypt(SymmetricAlgorithm des, MemoryStream ms, string data)
        {
            byte[] rawTextStream = Convert.FromBase64String(data);

            using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cs.Write(rawTextStream, 0, rawTextStream.Length);
                // Close flushes the final padded block into ms, and ToArray still works after the
                // stream is closed. A wrong key usually fails here, on the padding check.
                cs.Close();
            }

            byte[] decryptedOut = ms.ToArray();

            return Encoding.UTF8.GetString(decryptedOut);
        }

        private static string DoEncrypt(SymmetricAlgorithm des, MemoryStream ms, string data)
        {
            byte[] rawTextStream = Encoding.UTF8.GetBytes(data);

            using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(rawTextStream, 0, rawTextStream.Length);
                cs.Close();
            }

            // Padding rounds the output up to 8-byte blocks, so "abc" gives 8 cipher bytes and 12
            // Base64 characters.
            return Convert.ToBase64String(ms.ToArray());
        }
    }
}
