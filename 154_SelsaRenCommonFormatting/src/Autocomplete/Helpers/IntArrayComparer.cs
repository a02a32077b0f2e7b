/*
 * Orders int arrays element by element, and when all shared positions match the shorter array
 * sorts first. Equality and hashing are handed to IntArrayHelper, and one shared instance is
 * exposed through Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal class IntArrayComparer : IComparer<int[]>, IEqualityComparer<int[]>
	{
		
		private static readonly IntArrayComparer s_instance = new IntArrayComparer();
		public static IntArrayComparer Instance
		{
			get { return s_instance; }
		}
		
		public int Compare(int[] x, int[] y)
		{
			if (x == null)
				throw new ArgumentNullException("x");
			if (y == null)
				throw new ArgumentNullException("y");
			
			int len = Math.Min(x.Length, y.Length);
			for (int i = 0; i < len; ++i)
			{
				int cmp = x[i].CompareTo(y[i]);
				if (cmp != 0)
					return cmp;
			}
			// Every shared position matched, so length decides: {1,2} sorts before {1,2,3}, and
			// equal lengths give 0.
			return x.Length.CompareTo(y.Length);
		}
		
		public bool Equals(int[] x, int[] y)
		{
			return IntArrayHelper.Equals(x, y);
		}
		
		public int GetHashCode(int[] obj)
		{
			return IntArrayHelper.GetHashCode(obj);
		}
	}
}
