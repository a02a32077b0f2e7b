/*
 * Bitwise helpers over byte arrays used as bit sets, where byte 0 holds the lowest bits and mask
 * 0x01 is the lowest bit in each byte. The AND-style methods combine two masks, Equals and IsZero
 * test them, GetListCheckedBit lists the set bit indexes, and Shl shifts the whole set up one bit
 * with carry across bytes. The methods share no state.
 */
using System;
using System.Collections.Generic;

using SelsaRen.Common.MsSql.Internal.Constants;


namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    internal static class BytesHelper
    {
        /// <summary>
        /// Returns null if either input is null. Otherwise the result is as long as the shorter
        /// input, so trailing bytes of the longer one are dropped; for example, {0xFF, 0x0F} and
        /// {0x3C} give {0x3C}.
        /// </summary>
        public static byte[] BitwiseAnd(byte[] bytes1, byte[] bytes2)
        {
            if ((bytes1 == null) || (bytes2 == null))
            {
                return null;
            }

            int lenght = Math.Min(bytes1.Length, bytes2.Length);
            byte[] result = new byte[Math.Min(bytes1.Length, bytes2.Length)];

            for (int i = 0; i < lenght; i++)
            {
                result[i] = (byte)(bytes1[i] & bytes2[i]);
            }

            return result;
        }

        /// <summary>
        /// Clears from bytes1 every bit set in bytes2. A null bytes2 returns the bytes1 instance
        /// itself, not a new array. Otherwise the result has the shorter length, so {0xFF, 0xFF}
        /// and {0x0F} give {0xF0}.
        /// </summary>
        public static byte[] BitwiseAndNot(byte[] bytes1, byte[] bytes2)
        {
            if (bytes1 == null)
            {
                return null;
            }

            if (bytes2 == null)
            {
                return bytes1;
            }

            int lenght = Math.Min(bytes1.Length, bytes2.Length);
            byte[] result = new byte[Math.Min(bytes1.Length, bytes2.Length)];

            for (int i = 0; i < lenght; i++)
            {
                result[i] = (byte)(bytes1[i] & ~bytes2[i]);
            }

            return result;
        }

        /// <summary>
        /// Two nulls compare as unequal.
        /// </summary>
        public static bool Equals(byte[] array1, byte[] array2)
        {
            if ((array1 == null) || (array2 == null))
            {
                return false;
            }

            if (array1.Length != array2.Length)
            {
                return false;
            }

            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// After each byte, baseValue advances by ServerConstants.BYTE_SIZE_IN_BITS, so the indexes
        /// keep rising across bytes.
        /// </summary>
        public static IEnumerable<int> GetListCheckedBit(IEnumerable<byte> array, int baseValue)
        {
            List<int> result = new List<int>();
            foreach (byte item in array)
            {
                GetListCheckedBit(item, baseValue, result);
                baseValue += ServerConstants.BYTE_SIZE_IN_BITS;
            }

            return result;
        }

        /// <summary>
        /// The masks are tested from low to high, so indexes are added in ascending order; bits
        /// 0x05 with baseValue 10 add 10 and 12.
        /// </summary>
        private static void GetListCheckedBit(byte bits, int baseValue, List<int> result)
        {
            if ((bits & 0x01) > 0)
            {
                result.Add(baseValue);
            }

            if ((bits & 0x02) > 0)
            {
                result.Add(baseValue + 1);
            }

            if ((bits & 0x04) > 0)
            {
                result.Add(baseValue + 2);
            }

            if ((bits & 0x08) > 0)
            {
                result.Add(baseValue + 3);
            }

            if ((bits & 0x10) > 0)
            {
                result.Add(baseValue + 4);
            }

            if ((bits & 0x20) > 0)
            {
                result.Add(baseValue + 5);
            }

            if ((bits & 0x40) > 0)
            {
                result.Add(baseValue + 6);
            }

            if ((bits & 0x80) > 0)
            {
                result.Add(baseValue + 7);
            }
        }

        /// <summary>
        /// A null bits counts as zero, and so does an empty one.
        /// </summary>
        public static bool IsZero(byte[] array)
        {
            if (array != null)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i] != 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>   Shleft for bit arrays. </summary>
        ///
        /// <param name="x">    The byte [] to process. </param>
        ///
        /// <returns>   A byte []. </returns>

        public static byte[] Shl(byte[] x)
        {
            // x must be non-null and non-empty, because x[x.Length - 1] is read unconditionally.
            int newLength = x.Length;

            // A set top bit in the last byte would be lost in the shift, so one more byte is
            // allocated to hold it.
            if ((x[x.Length - 1] & 0x80) > 0)
            {
                newLength++;
            }

            byte[] result = new byte[newLength];

            bool prevHigh = false;
            for (int i = 0; i < x.Length; i++)
            {
                // The top bit is read before shifting so it can carry into bit 0 of the next byte.
                bool currentHigh = (x[i] & 0x80) > 0;
                result[i] = (byte)((x[i] << 1) | (prevHigh ? 1 : 0));

                prevHigh = currentHigh;
            }

            // The carry from the last input byte lands in the extra byte, so {0x80} becomes {0x00,
            // 0x01}.
            if (prevHigh)
            {
                result[result.Length - 1] = 1;
            }

            return result;
        }
    }
}
