/*
 * Static helpers that treat int arrays as sequences: prefix and suffix tests, common heads and
 * tails, stripping a head, value equality, an order-free hash and a readable text form. Equals
 * checks length and then uses IntArrayComparer.Compare, and IntArrayComparer uses Equals and
 * GetHashCode from here. Only GetString accepts a null array; every other method reads Length on
 * its arguments directly.
 */
using System;
using System.Linq;
using System.Text;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal static class IntArrayHelper
	{
		
		internal static bool StartWith(int[] value, int[] head)
		{
			if (head.Length > value.Length)
				return false;
			else
			{
				for (int i = 0, len = head.Length; i < len; ++i)
					if (value[i] != head[i])
						return false;
				return true;
			}
		}
		
		internal static bool EndWith(int[] value, int[] tail)
		{
			int vlen = value.Length;
			int tlen = tail.Length;
			if (tlen > vlen)
				return false;
			else
			{
				// Walks both arrays backwards from their last elements; with {1,2,3} and tail
				// {2,3}, it compares 3 with 3 and then 2 with 2.
				for (int i = 1; i <= tlen; ++i)
					if (value[vlen - i] != tail[tlen - i])
						return false;
				return true;
			}
		}
		
		/// <summary>
		/// Returns null, not an empty array, when the first elements differ or either array is
		/// empty; {1,2,3} and {1,2,9} give {1,2}.
		/// </summary>
		internal static int[] GetCommonHead(int[] value1, int[] value2)
		{
			int len = Math.Min(value1.Length, value2.Length);
			int commHeadLen = 0;
			for (; commHeadLen < len; ++commHeadLen)
				if (value1[commHeadLen] != value2[commHeadLen])
					break;
			
			if (commHeadLen == 0)
				return null;
			else
			{
				int[] commHead = new int[commHeadLen];
				Array.Copy(value1, commHead, commHeadLen);
				return commHead;
			}
		}
		
		/// <summary>
		/// Unlike GetCommonHead, this returns an empty array when the last elements differ, and
		/// null only when the common tail is as long as the longer array, that is, when the arrays
		/// are identical. {1,2,3} and {9,3} give {3}; {1,2} and {3,4} give an empty array.
		/// </summary>
		internal static int[] GetCommonTail(int[] value1, int[] value2)
		{
			int maxlen = Math.Max(value1.Length, value2.Length);
			int len = Math.Min(value1.Length, value2.Length);
			int commTailLen = 0;
			for (; commTailLen < len; ++commTailLen)
				if (value1[value1.Length - commTailLen - 1] != value2[value2.Length - commTailLen - 1])
					break;
			
			if (commTailLen == maxlen)
				return null;
			else
			{
				int[] commTail = new int[commTailLen];
				Array.Copy(value1, value1.Length - commTailLen, commTail, 0, commTailLen);
				return commTail;
			}
		}
		
		internal static bool Equals(int[] value1, int[] value2)
		{
			return value1.Length == value2.Length
				&& IntArrayComparer.Instance.Compare(value1, value2) == 0;
		}
		
		/// <summary>
		/// Adds 17 times each element, so order does not matter: {1,2} and {2,1} both give 51,
		/// which is consistent with Equals because equal arrays always sum the same.
		/// </summary>
		internal static int GetHashCode(int[] value)
		{
			if (value.Length == 0)
				return 0;
			else
			{
				int hash = 0;
				foreach (int v in value)
					hash += 17 * v;
				return hash;
			}
		}
		
		/// <summary>
		/// A null array gives an empty string; {1,2} gives "{ 1, 2}" and an empty array gives "{
		/// }".
		/// </summary>
		internal static string GetString(int[] value)
		{
			StringBuilder result = new StringBuilder();
			
			if (value != null)
			{
				result.Append("{ ");
				for (int i = 0; i < value.Length; ++i)
				{
					result.Append(value[i]);
					if (i + 1 < value.Length)
						result.Append(", ");
				}
				result.Append("}");
			}
			
			return result.ToString();
		}
		
		/// <summary>
		/// Counts the leading elements that match head and strips only that many, even when head
		/// matches just in part: value {1,2,3} with head {1,9} gives {2,3}. Returns null when the
		/// first elements differ.
		/// </summary>
		internal static int[] RemoveHead(int[] value, int[] head)
		{
			int len = head.Length;
			int headLen = 0;
			for (; headLen < len; ++headLen)
				if (value[headLen] != head[headLen])
					break;
			
			if (headLen == 0)
				return null;
			else
			{
				len = value.Length - headLen;
				int[] result = new int[len];
				Array.Copy(value, headLen, result, 0, len);
				return result;
			}
		}
	}
}
