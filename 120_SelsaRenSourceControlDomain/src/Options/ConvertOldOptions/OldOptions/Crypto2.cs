/*
 * Encrypts and decrypts strings with TripleDES and returns the ciphertext as Base64. Each public
 * call goes through DoCryptoOperation, which builds the key and IV and then hands the algorithm
 * and a fresh MemoryStream to DoEncrypt or DoDecrypt. The one-argument overloads seed the key with
 * the machine name, so text encrypted that way only decrypts with the same name.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    public static class Crypto2
    {
        private delegate string CryptoOperationHandler(SymmetricAlgorithm alg, MemoryStream stream, string data);

        private static readonly byte[] Iv = { 0x65, 0x70, 0x56, 0x78, 0x83, 0x54, 0x55, 0x81 };

        public static string Decrypt(string data)
        {
            return Decrypt(data, Environment.MachineName);
        }

        public static string Decrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoDecrypt);
        }

        public static string Encrypt(string data)
        {
            return Encrypt(data, Environment.MachineName);
        }

        public static string Encrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, DoEncrypt);
        }

        private static string DoCryptoOperation(string data, string keySeed, CryptoOperationHandler handler)
        {
            // Null or empty input returns an empty string in both directions without touching the
            // cipher.
            if (string.IsNullOrEmpty(data)) return string.Empty;
            MemoryStream klassMemoryStream = new MemoryStream();
            TripleDES desCryptoProvider = TripleDES.Create();
            byte[] key =
            {
                0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D, 0x0E, 0x0F, 0x10,
                0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17, 0x18,
            };

            if (!string.IsNullOrEmpty(keySeed))
            {
                // Each of the first min(24, seed length) key bytes is XORed with the low byte of
                // the matching seed character. A 5-character seed changes bytes 0 to 4 and leaves
                // the other 19 as they are, and seed characters past the 24th are ignored.
                for (int i = 0; i < key.Length && i < keySeed.Length; i++)
                    key[i] = (byte)(key[i] ^ (byte)keySeed[i]);
            }

            desCryptoProvider.Key = key;
            desCryptoProvider.IV = Iv;

            return handler(desCryptoProvider, klassMemoryStream, data);
        }

        private static string DoDecrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
        {
            // Input that is not valid Base64 throws FormatException, which propagates to the
            // caller.
            byte[] bytes = Convert.FromBase64String(data);
            using (CryptoStream cs = new CryptoStream(stream, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cs.Write(bytes, 0, bytes.Length);
                // Closing the CryptoStream flushes the final padded block into the MemoryStream;
                // ToArray still works on the closed stream, so reading it after the using block is
                // valid.
                cs.Close();
            }

            byte[] decryptedBytes = stream.ToArray();
            return Encoding.UTF8.GetString(decryptedBytes);
        }

        private static string DoEncrypt(SymmetricAlgorithm des, MemoryStream stream, string data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            using (CryptoStream cs = new CryptoStream(stream, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(bytes, 0, bytes.Length);
                cs.Close();
            }

            return Convert.ToBase64String(stream.ToArray());
        }
    }
}
