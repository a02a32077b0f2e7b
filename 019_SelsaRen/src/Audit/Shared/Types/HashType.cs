using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace SelsaRen.Audit.Shared.Types
{
    /// <summary>
    /// Custom type wrapped around byte[32] array
    /// </summary>
    [Serializable]
    public struct HashType : IEnumerable<byte>
    {
        /// <summary>
        /// Must hold 32 bytes
        /// </summary>
        private byte[] m_value;

        /// <summary>
        /// Length, in bytes, of every hash this type holds.
        /// </summary>
        private const int HASH_LENGTH = 32;

        /// <summary>
        /// Initializes a new instance of the <see cref="HashType"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public HashType(byte[] value)
        {
            if (value == null || (value.Length != HASH_LENGTH))
                throw new ArgumentException(String.Format("value must be length of {0}", HASH_LENGTH));

            m_value = value;
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        private byte[] Value
        {
            // A default struct has a null array, so the first read allocates 32 zero bytes. Every
            // read after that returns the same array.
            get
            {
                if (m_value == null)
                    m_value = new byte[HASH_LENGTH];

                return m_value;
            }
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="HashType"/> to <see cref="System.Byte"/>.
        /// </summary>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator byte[](HashType hash)
        {
            // Returns the internal array itself, not a copy, so changes made by the caller reach
            // the stored hash.
            return hash.Value;
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.Byte[]"/> to <see cref="HashType"/>.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator HashType(byte[] value)
        {
            // Copies the incoming bytes into a new 32-byte buffer. A shorter input is zero-padded,
            // a longer one makes CopyTo throw, and null throws.
            HashType hashType = new HashType();
            value.CopyTo(hashType.Value, 0);
            return hashType;
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="HashType"/> to <see cref="System.String"/>.
        /// </summary>
        /// <param name="hash">The hash.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        public static implicit operator string(HashType hash)
        {
            // Returns the hash bytes as a hexadecimal string.
            return BitConverter.ToString(hash.Value).Replace("-", String.Empty);
        }

        /// <summary>Returns an enumerator that iterates through the collection.</summary>
        /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.</returns>
        public IEnumerator<byte> GetEnumerator()
        {
            // Enumerates the 32 bytes, zeros when unset.
            return Value.Cast<byte>().GetEnumerator();
        }

        /// <summary>Returns an enumerator that iterates through a collection.</summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator" /> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Value.GetEnumerator();
        }
    }


}
