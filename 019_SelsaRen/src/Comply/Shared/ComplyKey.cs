using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace SelsaRen.Comply.Shared
{
    public sealed class ComplyKey
    {
        #region Fields

        private const byte BYTE_GROUP_LENGTH = 16;
        private const byte CHAR_MODULO = 191;
        private const byte COUNT_START = 12;

        public static readonly byte[] CachedDecodedKey;

        static ComplyKey()
        {
            // Runs once per AppDomain. If it throws, every later use of ComplyKey fails with
            // TypeInitializationException.
            CachedDecodedKey = new ComplyKey().DecodeKey(ComplyComputedKeys.GetComputedKey());
        }

        #endregion

        #region Methods

        private readonly HashAlgorithm m_hashAlgorithm;

        public ComplyKey()
        {
            m_hashAlgorithm = ComplyHash.GetHashAlgorithm();
        }

        /// <summary>
        /// Produces one output byte per group, each below CHAR_MODULO (191). Example: a 48-byte
        /// input gives 3 groups of 16.
        /// </summary>
        public byte[] DecodeKey(byte[] encryptedBytes)
        {
            // Split the input into encryptedBytes.Length / 16 lists; list[d] takes the bytes
            // at d, d + length, d + 2 * length, .., so every list holds 16 bytes
            var byteGroup = new List<List<byte>>();

            // Trailing bytes beyond a multiple of 16 are ignored.
            int length = encryptedBytes.Length / BYTE_GROUP_LENGTH;
            for (int c = 0; c < length; c++)
            {
                byteGroup.Add(new List<byte>());
            }

            for (int c = 0; c < BYTE_GROUP_LENGTH; c++)
            {
                for (int d = 0; d < length; d++)
                {
                    byteGroup[d].Add(encryptedBytes[c * length + d]);
                }
            }

            var charGroup = new Dictionary<byte, byte>();
            foreach (List<byte> list in byteGroup)
            {
                // Hash each list of bytes
                byte[] resultHash = m_hashAlgorithm.ComputeHash(list.ToArray());

                // From the list of bytes[32] we've obtained, sum all bytes except the last one
                int hashByteSum = resultHash.Take(resultHash.Length - 1).Sum(b => b);
                // Reduce the sum modulo CHAR_MODULO
                byte bb = (byte)(hashByteSum % CHAR_MODULO);

                // Combine the last byte of the hash result and the reduced sum as a 
                //  key-value pair
                charGroup[resultHash[resultHash.Length - 1]] = bb;
            }

            // Order the values by the last byte of each hash
            return charGroup
                .OrderBy(p => p.Key)
                .Select(c => c.Value)
                .ToArray();
        }

        #endregion
    }
}
