namespace SelsaRen.Common.GrammarParser
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// This is class that represents a set of bits.
    /// </summary>
    public class BitSet
    {
        #region Constants and Fields

        /// <summary>
        /// The size of the byte in bits
        /// </summary>
        private const int TYPE_SIZE = 8;

        /// <summary>
        /// Array of the cached bits
        /// </summary>
        private static byte[] s_bits;

        /// <summary>
        /// Array of the cached negative bits
        /// </summary>
        private static byte[] s_negativeBits;

        /// <summary>
        /// Array of the data
        /// </summary>
        private byte[] m_data;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// This constructor creates an object that holds the default number of bits.
        /// </summary>
        public BitSet()
        {
            // The shared masks must exist before any bit is touched, so every constructor fills
            // them first. Four bytes cover values 0 to 31, and larger values grow the array when
            // they are set.
            InitializeBits();
            //default number of bits is 32.
            m_data = new byte[4];
        }

        /// <summary>
        /// This constructor creates an object that holds the specified number of bits.
        /// </summary>
        /// <param name="maxValue">
        /// The value that represents the maximum value of numbers that can be stored in this set. Element index 0 can 
        /// be added to the set and the highest number that can be added is the value of <paramref name="maxValue"/>.
        /// </param>
        public BitSet(int maxValue)
        {
            // Value v lives in byte v / 8, so maxValue 15 gives 2 bytes covering 0 to 15. Larger
            // values can still be set later because SetBit grows the array.
            InitializeBits();
            // by default, one bit is assigned to byte type
            m_data = new byte[(maxValue / TYPE_SIZE) + 1];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BitSet"/> class with the values passed.
        /// </summary>
        /// <param name="values">The values that will be added to the <see cref="BitSet"/>.</param>
        public BitSet(IEnumerable<int> values)
            : this()
        {
            if (values == null)
            {
                throw new ArgumentNullException("values");
            }

            InitializeBits();

            foreach (int value in values)
            {
                SetBit(value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // Drops all bits and shrinks storage back to the four-byte default.
            m_data = new byte[4];
        }

        /// <summary>
        /// Sets the bit of a number in this set.
        /// </summary>
        /// <param name="value">This number's bit will be set.</param>
        public void SetBit(int value)
        {
            int remainder;
            // The byte index here is one-based. Value 10 gives quotient 1, remainder 2 and index
            // 2, so it is mask 0x04 in byte 1. The value must not be negative: a negative
            // remainder falls outside the mask table and throws.
            int index = Math.DivRem(value, TYPE_SIZE, out remainder) + 1;
            // Grows to exactly the needed length and keeps the existing bits; the new bytes start
            // cleared.
            if (m_data.Length < index)
            {
                byte[] tempData = new byte[index];
                Array.Copy(m_data, tempData, m_data.Length);
                m_data = tempData;
            }

            m_data[index - 1] |= s_bits[remainder];
        }

        /// <summary>
        /// Resets the bit of a number in this set.
        /// </summary>
        /// <param name="value">This number's bit will be reset.</param>
        public void ResetBit(int value)
        {
            int remainder;
            int index = Math.DivRem(value, TYPE_SIZE, out remainder) + 1;
            // A value past the end of the array was never set, so there is nothing to clear.
            if (m_data.Length >= index)
            {
                m_data[index - 1] &= s_negativeBits[remainder];
            }
        }

        /// <summary>
        /// Gets the bit of a number in this set.
        /// </summary>
        /// <param name="value">This number's bit will be gotten.</param>
        /// <returns>
        /// If this bit has been set during the run-time, <value>true</value> is returned. Otherwise, it returns 
        /// <value>false</value>.
        /// </returns>
        public bool GetBit(int value)
        {
            int remainder;
            int index = Math.DivRem(value, TYPE_SIZE, out remainder) + 1;
            if (m_data.Length < index)
            {
                // no one set any value bewtween index - 1 and (index - 1) * byteSize use DivRem = 0.
                return false;
            }

            return (m_data[index - 1] & s_bits[remainder]) > 0;
        }

        /// <summary>
        /// Gets the checked values.
        /// </summary>
        /// <returns>The values whose bits are set.</returns>
        public IEnumerable<int> GetCheckedValues()
        {
            // Walks bytes and bits in ascending order, so the values come out sorted. For example,
            // byte 1 holding 0x05 yields 8 and 10.
            List<int> results = new List<int>();
            for (int i = 0; i < m_data.Length; i++)
            {
                for (int k = 0; k < s_bits.Length; k++)
                {
                    if ((m_data[i] & s_bits[k]) > 0)
                    {
                        results.Add((TYPE_SIZE * i) + k);
                    }
                }
            }

            return (results);
        }

        /// <summary>
        /// Initializes the bits.
        /// </summary>
        private static void InitializeBits()
        {
            // The masks are built once and shared by all instances. s_bits holds 1 << i, and
            // s_negativeBits holds its complement, for example 0xFB for bit 2, which is combined
            // with & to clear that one bit.
            if (s_bits == null)
            {
                s_bits = new byte[TYPE_SIZE];
                for (int i = 0; i < TYPE_SIZE; i++)
                {
                    s_bits[i] = (byte)(1 << i);
                }
            }

            if (s_negativeBits == null)
            {
                s_negativeBits = new byte[TYPE_SIZE];
                for (int i = 0; i < TYPE_SIZE; i++)
                {
                    s_negativeBits[i] = (byte)(0xFF ^ (1 << i));
                }
            }
        }

        #endregion
    }
}
