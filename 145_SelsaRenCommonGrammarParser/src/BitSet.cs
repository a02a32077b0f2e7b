/*
 * Stores a set of non-negative integers as bits in a byte array, eight values per byte, where bit
 * j of byte i stands for the value 8*i+j. SetBit grows the array on demand, while GetBit and
 * ResetBit treat values past its end as clear; GetCheckedValues lists the set values in ascending
 * order. All instances share two static mask tables that each constructor fills on first use.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Helpers;

namespace SelsaRen.Common.GrammarParser
{
    public class BitSet
    {
        /// <summary>
        /// Single-bit masks: entry i is 1 shifted left by i, e.g. entry 5 is 0x20.
        /// </summary>
        private static byte[] m_bits;
        /// <summary>
        /// Inverted masks used for clearing, e.g. entry 3 is 0xF7.
        /// </summary>
        private static byte[] m_negativeBits;
        private const int TYPE_SIZE = sizeof(byte) * 8;
        private byte[] m_data;

        public BitSet()
        {
            BitSet.InitializeBits();
            m_data = new byte[4];
        }

        public BitSet(int maxValue)
        {
            BitSet.InitializeBits();
            // Sized so the bit for maxValue itself fits: maxValue 16 gives 3 bytes.
            this.m_data = new byte[maxValue / TYPE_SIZE + 1];
        }

        public BitSet(IEnumerable<int> values)
            : this()
        {
            if (values == null)
                throw new System.ArgumentNullException("values");
            BitSet.InitializeBits();
            foreach (int value in values)
                SetBit(value);
        }

        public void Clear()
        {
            // Drops all bits by replacing the array with a fresh 32-bit one, the same size the
            // parameterless constructor uses.
            m_data = new byte[4];
        }

        /// <summary>
        ///     Gets a value indicating whether the bit at the specified value is set.
        /// </summary>
        /// <param name="value">Index of the bit.</param>
        /// <returns>'true' if the bit is set; 'false' otherwise.</returns>
        public bool GetBit(int value)
        {
            int modulus;
            // byteIndex is one-based: value 13 gives quotient 1 and remainder 5, so byteIndex is 2
            // and the mask 0x20 is tested on m_data[1]. Values must be non-negative, since the
            // remainder indexes the mask tables.
            int byteIndex = System.Math.DivRem(value, TYPE_SIZE, out modulus) + 1;

            if (m_data.Length < byteIndex)
            {
                return false;
            }
            else
            {
                return ((m_data[byteIndex - 1] & m_bits[modulus]) > 0);
            }
        }

        public IEnumerable<int> GetCheckedValues()
        {
            List<int> result = new List<int>();
            for (int i = 0; i < m_data.Length; i++)
            {
                byte row = m_data[i];
                for (int j = 0; j < BitSet.m_bits.Length; j++)
                {
                    if ((row & BitSet.m_bits[j]) > 0)
                    {
                        // A byte at index 1 holding 0x05 yields the values 8 and 10.
                        result.Add((TYPE_SIZE * i) + j);
                    }
                }
            }
            return result;
        }

        /// <summary>
        ///     Resets (clears) the bit at the specified value.
        /// </summary>
        /// <param name="value">Index of the bit to reset.</param>
        public void ResetBit(int value)
        {
            int modulus;
            int byteIndex = System.Math.DivRem(value, TYPE_SIZE, out modulus) + 1;

            if (m_data.Length >= byteIndex)
            {
                m_data[byteIndex - 1] &= m_negativeBits[modulus];
            }
        }

        /// <summary>
        /// Sets the bit at the specified value.
        /// </summary>
        /// <param name="value">Index of the bit to set.</param>
        public void SetBit(int value)
        {
            int modulus;
            int byteIndex = System.Math.DivRem(value, TYPE_SIZE, out modulus) + 1;

            if (m_data.Length < byteIndex)
            {
                // Grows to exactly the needed length, keeping existing bits; the new bytes start
                // at zero.
                byte[] newData = new byte[byteIndex];
                System.Array.Copy(m_data, newData, m_data.Length);
                m_data = newData;
            }
            m_data[byteIndex - 1] |= m_bits[modulus];
        }

        private static void InitializeBits()
        {
            if (BitSet.m_bits == null)
            {
                BitSet.m_bits = new byte[BitSet.TYPE_SIZE];
                for (int i = 0; i < BitSet.TYPE_SIZE; i++)
                {
                    BitSet.m_bits[i] = (byte)(1 << i);
                }
            }

            if (BitSet.m_negativeBits == null)
            {
                BitSet.m_negativeBits = new byte[BitSet.TYPE_SIZE];
                for (int i = 0; i < BitSet.TYPE_SIZE; i++)
                {
                    BitSet.m_negativeBits[i] = (byte)(0xFF ^ (1 << i));
                }
            }
        }
    }
}
