/*
 * Offers the same string encryption API as Crypto, with TripleDES, Base64 output and UTF-8 text,
 * but derives the key differently, so values from one class can't be decrypted by the other. Each
 * public method goes through DoCryptoOperation, which builds the algorithm once and passes it with
 * a fresh memory stream to doEncrypt or doDecrypt. The machine-bound variants seed with the
 * machine name, and the independent variants pass an empty seed, which leaves the fixed key
 * unchanged.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


namespace SelsaRen.DataDiff.Engine
{
    public static class Crypto2
    {
        private delegate string CryptoOperationHandler(
          SymmetricAlgorithm alg,
          MemoryStream stream,
          string data);

        public static string Decrypt(string data)
        {
            return Decrypt(data, Environment.MachineName);
        }

        public static string Decrypt(string data, string keySeed)
        {
            return DoCryptoOperation(data, keySeed, doDecrypt);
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
            return DoCryptoOperation(data, keySeed, doEncrypt);
        }

        public static string EncryptMachineIndepended(string data)
        {
            return Encrypt(data, string.Empty);
        }

        /// <summary>
        /// Empty or null data returns an empty string before any key is built, so neither handler
        /// ever sees empty input.
        /// </summary>
        private static string DoCryptoOperation(
          string data,
          string keySeed,
          Crypto2.CryptoOperationHandler handler)
        {
            if (string.IsNullOrEmpty(data))
                return string.Empty;
            MemoryStream memoryStream = new MemoryStream();
            TripleDES tripleDes = TripleDES.Create();
            byte[] rgbIV = new byte[8]
            {
        (byte) 101,
        (byte) 112,
        (byte) 86,
        (byte) 120,
        (byte) 131,
        (byte) 84,
        (byte) 85,
        (byte) 129
            };
            byte[] numArray = Encoding.ASCII.GetBytes("KEY-PLACEHOLDER-24-BYTES");
            // XORs each seed char's low byte into the fixed key, position by position, stopping at
            // the shorter of the two; seed "AB" alters only the first two key bytes, and the key
            // length stays that of the fixed string's bytes.
            if (!string.IsNullOrEmpty(keySeed))
            {
                for (int index = 0; index < numArray.Length; ++index)
                {
                    if (index >= keySeed.Length)
                        break;
                    numArray[index] ^= (byte)keySeed[index];
                }
            }
            tripleDes.Key = numArray;
            tripleDes.IV = rgbIV;
            // The handler owns the stream's use: it writes through a CryptoStream and reads the
            // result back with ToArray.
            return handler(tripleDes, memoryStream, data);
        }

        private static string doDecrypt(
          SymmetricAlgorithm des,
          MemoryStream stream,
          string data)
        {
            byte[] inputBuffer = Convert.FromBase64String(data);
            using (CryptoStream cryptoStream = new CryptoStream((Stream)stream, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cryptoStream.Write(inputBuffer, 0, inputBuffer.Length);
                // Close flushes the final block, padding included, so ToArray must run after it;
                // for decryption, padding is checked at this point.
                cryptoStream.Close();
            }
            byte[] buffer = stream.ToArray();
            return Encoding.UTF8.GetString(buffer);
        }

        private static string doEncrypt(
          SymmetricAlgorithm des,
          MemoryStream stream,
          string data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            using (CryptoStream cryptoStream = new CryptoStream((Stream)stream, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cryptoStream.Write(bytes, 0, bytes.Length);
                cryptoStream.Close();
            }
            return Convert.ToBase64String(stream.ToArray());
        }
    }
}
