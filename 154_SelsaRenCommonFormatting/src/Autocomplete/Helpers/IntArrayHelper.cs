/*
 * Static helpers compare, trim, hash and print int arrays element by element, treating them as
 * sequences in which prefix and suffix matches matter; each method that returns part of an array
 * builds a new array for it.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal static class IntArrayHelper
	{
		internal static bool EndWith(int[] value, int[] tail)
		{
			var length = value.Length;
			var tailLength = tail.Length;
			if (tailLength > length) return false;
			// Walks both arrays backwards from their last elements; for value {1,2,3} and tail
			// {2,3}, i=1 compares 3 with 3 and i=2 compares 2 with 2, giving true, and an empty
			// tail is always true.
			for (var i = 1; i <= tailLength; i++)
				if (value[length - i] != tail[tailLength - i]) return false;
			return true;
		}

		internal static bool Equals(int[] value1, int[] value2) =>
			value1.Length == value2.Length && IntArrayComparer.Instance.Compare(value1, value2) == 0;

		internal static int[] GetCommonHead(int[] value1, int[] value2)
		{
			var maxLength = System.Math.Min(value1.Length, value2.Length);

			int i;
			for (i = 0; i < maxLength; i++)
			{
				if (value1[i] != value2[i])
					break;
			}

			// Null rather than an empty array is returned when the first elements differ or either
			// array is empty; for {1,2,5} and {1,2,7} the loop stops at i=2 and {1,2} is returned.
			if (i == 0) return null;

			var commonHead = new int[i];
			System.Array.Copy(value1, commonHead, i);
			return commonHead;
		}

		internal static int[] GetCommonTail(int[] value1, int[] value2)
		{
			var maxLength = System.Math.Max(value1.Length, value2.Length);
			var minLength = System.Math.Min(value1.Length, value2.Length);

			int i;
			for (i = 0; i < minLength; i++)
			{
				if (value1[value1.Length - i - 1] != value2[value2.Length - i - 1])
					break;
			}

			if (i == maxLength) return null;

			var commonTail = new int[i];
			System.Array.Copy(value1, value1.Length - i, commonTail, 0, i);
			return commonTail;
		}

		internal static int GetHashCode(int[] value)
		{
			var length = value.Length;
			if (length == 0) return 0;

			// Sums 17 times each element, so arrays holding the same values in any order get the
			// same hash.
			var result = 0;
			foreach (var item in value)
				result += 17 * item;

			return result;
		}

		internal static string GetString(int[] value)
		{
			var sb = new System.Text.StringBuilder();
			if (value != null)
			{
				sb.Append("{ ");
				for (var i = 0; i < value.Length; i++)
				{
					sb.Append(value[i]);
					if (i + 1 < value.Length)
						sb.Append(", ");
				}
				sb.Append("}");
			}
			return sb.ToString();
		}

		internal static int[] RemoveHead(int[] value, int[] head)
		{
			var headLength = head.Length;

			int i;
			for (i = 0; i < headLength; i++)
				if (value[i] != head[i]) break;

			// Null when the first element differs from head; otherwise the matched prefix of
			// length i is dropped, even when only part of head matched.
			if (i == 0) return null;

			headLength = value.Length - i;
			var tail = new int[headLength];
			System.Array.Copy(value, i, tail, 0, headLength);
			return tail;
		}

		internal static bool StartWith(int[] value, int[] head)
		{
			if (head.Length > value.Length) return false;
			for (var i = 0; i < head.Length; i++)
				if (value[i] != head[i]) return false;
			return true;
		}
	}
}
