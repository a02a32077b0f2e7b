using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Types
{
    /// <summary>
    /// Data transfer object for sending a serializable hash type between the server/ client.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public struct HashType : IEnumerable<byte>
    {
        // Length of the hash in bytes
        private const int HASH_LENGTH = 32;

        private byte[] m_value;
        /// <summary>
        /// A default struct has no array, so a zeroed 32-byte array is created on first access.
        /// </summary>
        private byte[] Value
        {
            get
            {
                if (m_value == null)
                {
                    m_value = new byte[HASH_LENGTH];
                }
                return m_value;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<byte> GetEnumerator()
        {
            return ((System.Collections.IEnumerable)Value).Cast<byte>().GetEnumerator();
        }

        public HashType(byte[] value)
        {
            // Rejects null and any length other than HASH_LENGTH.
            if (value == null || value.Length != HASH_LENGTH)
            {
                throw new ArgumentException(string.Format("value must be length of {0}", HASH_LENGTH));
            }
            m_value = value;
        }

        #region IEnumerable implementation

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Value.GetEnumerator();
        }

        #endregion

        #region Conversion operators

        public static implicit operator HashType(byte[] value)
        {
            // HashType is a struct, and result.Value sets m_value on this local before the copy.
            HashType result = new HashType();
            // Copies into a fresh 32-byte array; more than 32 bytes throws and fewer leaves
            // trailing zeros, e.g. 20 bytes leaves 12 zeros.
            value.CopyTo(result.Value, 0);
            return result;
        }

        public static implicit operator byte[](HashType hash)
        {
            // Returns the internal array, so changes made through it reach this struct and any
            // copies sharing the array.
            return hash.Value;
        }

        public static implicit operator string(HashType hash)
        {
            // Encodes the hash bytes as a Base64 string.
            return Convert.ToBase64String(hash.Value);
        }
        #endregion
    }
}
