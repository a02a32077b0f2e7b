/*
 * Treats byte arrays as bit sets with bit k of byte i standing for position 8*i+k, so byte 0 holds
 * the lowest bits. The methods are stateless and independent: byte-wise comparison, AND and
 * AND-NOT whose results are only as long as the shorter operand, a one-bit left shift that carries
 * each byte's top bit into the next byte and grows the array when the last carry would be lost, a
 * zero test, and expansion of the set bits into ascending positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.OfflineMetadata.Helpers
{
    /// <summary>
    ///  Implementation functions for working with <see cref="byte"/>[] as a bit array
    /// </summary>
    internal static class BytesHelper
    {
        /// <summary>
        /// Compares two arrays byte by byte
        /// </summary>
        public static bool Equals(byte[] array1, byte[] array2)
        {
            // Both arrays being null also counts as unequal, so a null array never equals
            // anything.
            if (array1 == null || array2 == null)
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
        /// BitWise &amp; operation
        /// </summary>
        /// <param name="bytes1">Operand 1</param>
        /// <param name="bytes2">Operand 2</param>
        /// <returns>BitWise &amp; byte[]</returns>
        public static byte[] BitwiseAnd(byte[] bytes1, byte[] bytes2)
        {
            if (bytes1 == null || bytes2 == null)
            {
                return null;
            }
            // Bits past the shorter operand are dropped rather than treated as zero, e.g. [0xFF,
            // 0x0F] AND [0x0F] gives [0x0F].
            int minLength = Math.Min(bytes1.Length, bytes2.Length);
            byte[] bytes = new byte[Math.Min(bytes1.Length, bytes2.Length)];
            for (int i = 0; i < minLength; i++)
            {
                bytes[i] = (byte)(bytes1[i] & bytes2[i]);
            }
            return bytes;
        }

        /// <summary>
        /// BitWise And Not
        /// </summary>
        public static byte[] BitwiseAndNot(byte[] bytes1, byte[] bytes2)
        {
            if (bytes1 == null)
            {
                return null;
            }
            // With no mask, the same array instance is returned, not a copy, so changes to the
            // result also change bytes1.
            if (bytes2 == null)
            {
                return bytes1;
            }
            // The result is cut to the shorter length, so bits of bytes1 past the end of bytes2
            // are lost rather than kept, e.g. [0xFF, 0xFF] AND-NOT [0x0F] gives [0xF0].
            int minLength = Math.Min(bytes1.Length, bytes2.Length);
            byte[] bytes = new byte[Math.Min(bytes1.Length, bytes2.Length)];
            for (int i = 0; i < minLength; i++)
            {
                bytes[i] = (byte)(bytes1[i] & ~bytes2[i]);
            }
            return bytes;
        }
        /// <summary>
        /// Shift left.
        /// </summary>
        public static byte[] Shl(byte[] x)
        {
            // An empty array throws here, because the last byte is read. The result is one byte
            // longer only when the top bit of the last byte would otherwise be shifted out.
            int length = x.Length;
            if ((x[x.Length - 1] & 128) > 0)
            {
                length++;
            }
            byte[] value = new byte[length];
            bool num = false;
            for (int i = 0; i < x.Length; i++)
            {
                bool flag = (x[i] & 128) > 0;
                // Each byte moves up one bit and takes in the top bit of the byte before it as its
                // new bit 0. For example, [0x81, 0x01] gives [0x02, 0x03], and [0x80] gives [0x00,
                // 0x01].
                value[i] = (byte)((x[i] << 1) | (num ? 1 : 0));
                num = flag;
            }
            // This can only be true when the array was extended, because the last byte's top bit
            // was checked when sizing, so index Length-1 is the extra byte.
            if (num)
            {
                value[value.Length - 1] = 1;
            }
            return value;
        }
        /// <summary>
        /// Checks whether all bytes of the array are zero.
        /// </summary>
        public static bool IsZero(byte[] array)
        {
            // A null or empty array counts as zero.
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
        /// <summary>
        /// Each byte covers 8 positions from the running base, so [0x05, 0x80] with base 0 yields
        /// 0, 2, 15 in ascending order. The list is filled eagerly before it is returned.
        /// </summary>
        public static IEnumerable<int> GetListCheckedBit(IEnumerable<byte> array, int baseValue)
        {
            List<int> result = new List<int>();
            foreach (byte item in array)
            {
                GetListCheckedBit(item, baseValue, result);
                baseValue += 8;
            }
            return result;
        }

        /// <summary>
        /// Bits are tested from lowest to highest, which keeps the positions added to the shared
        /// list in ascending order.
        /// </summary>
        private static void GetListCheckedBit(byte array, int baseValue, List<int> result)
        {
            if ((array & 1) > 0)
            {
                result.Add(baseValue);
            }
            if ((array & 2) > 0)
            {
                result.Add(baseValue + 1);
            }
            if ((array & 4) > 0)
            {
                result.Add(baseValue + 2);
            }
            if ((array & 8) > 0)
            {
                result.Add(baseValue + 3);
            }
            if ((array & 16) > 0)
            {
                result.Add(baseValue + 4);
            }
            if ((array & 32) > 0)
            {
                result.Add(baseValue + 5);
            }
            if ((array & 64) > 0)
            {
                result.Add(baseValue + 6);
            }
            if ((array & 128) > 0)
            {
                result.Add(baseValue + 7);
            }
        }
    }
}
