/*
 * Encrypts a string into AES-256 CBC bytes with PKCS7 padding, and decrypts such bytes back, using
 * one fixed key and IV held in static fields. Because the key and IV are fixed, output from
 * EncryptStringToBytes can be read back by DecryptStringFromBytes. Both public methods build a
 * fresh algorithm through CreateSymetricAlgorithm and chain a CryptoStream over a MemoryStream,
 * and their using blocks dispose each object before returning. Null or empty input is logged and
 * yields null rather than an exception.
 */
using SelsaRen.Common.Logging;
using System;
using System.IO;
using System.Security.Cryptography;

namespace SelsaRen.Monitor.Shared.Classes
{
    public class AesPasswordEncryption
    {
        /// <summary>
        /// This is a 32-byte key, which matches the 256-bit KeySize set in CreateSymetricAlgorithm.
        /// </summary>
        static readonly byte[] s_key =
        {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
        };
        /// <summary>
        /// This is a 16-byte IV, the length CBC mode needs for AES's 128-bit block.
        /// </summary>
        static readonly byte[] s_iv =
        {
            0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x30,
            0x31, 0x32, 0x33, 0x34, 0x35, 0x36
        };

        public static byte[] EncryptStringToBytes(string plainText)
        {
            // Empty strings are rejected as well as null. The ArgumentNullException is only built
            // for its message text and is never thrown.
            if (plainText is null || plainText.Length <= 0)
            {
                Logger.Error("Error during password encryption: {0}", new ArgumentNullException("plainText").Message);
                return null;
            }

            byte[] encrypted;

            using (var aesAlgorithm = CreateSymetricAlgorithm())
            {
                using (var encryptor = aesAlgorithm.CreateEncryptor(aesAlgorithm.Key, aesAlgorithm.IV))
                {
                    using (var msEncrypt = new MemoryStream())
                    {
                        using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                        {
                            // Disposing the writer flushes it and closes the CryptoStream, which
                            // writes the final padded block. Reading msEncrypt before this point
                            // would miss that block.
                            using (var swEncrypt = new StreamWriter(csEncrypt))
                            {
                                swEncrypt.Write(plainText);
                            }
                            // ToArray still works on a MemoryStream that has been closed by the
                            // disposal above.
                            encrypted = msEncrypt.ToArray();
                        }
                    }
                }
            }

            return encrypted;
        }

        public static string DecryptStringFromBytes(byte[] cipherText)
        {
            if (cipherText is null || cipherText.Length == 0)
            {
                Logger.Error("Error during password decryption: {0}", new ArgumentNullException("cipherText").Message);
                return null;
            }

            string plaintext = null;

            using (var aesAlgorithm = CreateSymetricAlgorithm())
            {
                using (var decryptor = aesAlgorithm.CreateDecryptor(aesAlgorithm.Key, aesAlgorithm.IV))
                {
                    using (var msDecrypt = new MemoryStream(cipherText))
                    {
                        // Reading drives the decryption and strips the PKCS7 padding. Bytes made
                        // with another key or IV usually fail with a CryptographicException, which
                        // is not caught here.
                        using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                        {
                            // The reader and the writer both use their default UTF-8 encoding, so
                            // the text round-trips unchanged.
                            using (var srDecrypt = new StreamReader(csDecrypt))
                            {
                                plaintext = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
            }

            return plaintext;
        }

        /// <summary>
        /// KeySize is set before Key, because setting KeySize discards any key already assigned.
        /// </summary>
        private static SymmetricAlgorithm CreateSymetricAlgorithm()
        {
            return new AesCryptoServiceProvider
            {
                Padding = PaddingMode.PKCS7,
                Mode = CipherMode.CBC,
                KeySize = 256,
                Key = s_key,
                IV = s_iv
            };
        }
    }
}
