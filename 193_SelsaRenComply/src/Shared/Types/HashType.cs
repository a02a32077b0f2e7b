using System.Reflection;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Hash type
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public struct HashType : IEnumerable<byte>
    {
        /// <summary>
        /// A hash always holds exactly 32 bytes.
        /// </summary>
        private const int HASH_LENGTH = 32;

        private byte[] m_value;
        /// <summary>
        /// Hash length
        /// </summary>
        private byte[] Value
        {
            get
            {
                // A default struct has no array yet, so 32 zero bytes are created on first access.
                if (m_value == null)
                    m_value = new byte[HASH_LENGTH];

                return m_value;
            }

        }

        /// <summary>
        /// Get enumerator
        /// </summary>
        /// <returns>Generic enumerator</returns>
        public IEnumerator<byte> GetEnumerator()
        {
            return Value.Cast<byte>().GetEnumerator();
        }

        /// <summary>
        /// Hash type constructor
        /// </summary>
        /// <param name="value">Value to create a hash from</param>
        public HashType(byte[] value)
        {
            if (value == null || value.Length != HASH_LENGTH)
                throw new ArgumentException(string.Format("value must be length of {0}", HASH_LENGTH));

            m_value = value;
        }

        /// <summary>
        /// Get hash enumerator
        /// </summary>
        /// <returns>Enumeration object</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Value.GetEnumerator();
        }

        /// <summary>
        /// Implicitly convert byte array to HashType
        /// </summary>
        /// <param name="value">Byte array to convert to HashType</param>
        /// <returns>HashType</returns>
        public static implicit operator HashType(byte[] value)
        {
            // The array is copied into a fresh 32-byte buffer. A shorter input leaves trailing
            // zeros, a longer one throws, and null throws.
            HashType result = new HashType();
            value.CopyTo(result.Value, 0);
            return result;
        }

        /// <summary>
        /// Implicitly convert HashType to byte array
        /// </summary>
        /// <param name="hash">HashType to convert to byte array</param>
        /// <returns>Byte array</returns>
        public static implicit operator byte[](HashType hash)
        {
            // This returns the internal array itself, not a copy, so changes made by the caller
            // also change the hash.
            return hash.Value;
        }

        /// <summary>
        /// Implicitly convert HashType to string
        /// </summary>
        /// <param name="hash">HashType to convert to string</param>
        /// <returns>String</returns>
        public static implicit operator string(HashType hash)
        {
            return Convert.ToBase64String(hash.Value);
        }
    }
}
