namespace SelsaRen.Trigger.Core
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	/// <summary>
	/// This file contains methods for compare strings in 2 string collection.
	/// </summary>
	public class CompareStringLists
	{
		/// <summary>
		/// Used for gettig results of comparing
		/// </summary>
		public static SortedList<string, CompareResult> Result = new SortedList<string, CompareResult>();
		
		/// <summary>
		/// return true if strings in collections are equal
		/// </summary>
		/// <param name="coll1">first collection</param>
		/// <param name="coll2">second collection</param>
		public static bool Compare(ICollection coll1, ICollection coll2)
		{
			bool res = true;
			int result = 0;
			// The list is replaced on every call, so earlier results are lost; a duplicate string
			// within coll1 makes Add throw ArgumentException, and a null item throws because it is
			// used as a key.
			Result = new SortedList<string, CompareResult>(coll1.Count + coll2.Count);
			IEnumerator enumer = coll1.GetEnumerator();
			while (enumer.MoveNext())
			{
				string data = enumer.Current as string;
				Result.Add(data, new CompareResult(data, true, false));
			}
			enumer = coll2.GetEnumerator();
			CompareResult tempRslt = null;
			while (enumer.MoveNext())
			{
				string data = enumer.Current as string;
				// Strings in both lists are marked and counted once; a second copy in coll2 does
				// not bump the count again.
				if (Result.TryGetValue(data, out tempRslt))
				{
					if (tempRslt.ExistInColl1 && !tempRslt.ExistInColl2)
					{
						tempRslt.SetExistInColl2();
						result++;
					}
				}
				else
				{
					Result.Add(data, new CompareResult(data, false, true));
					res = false;
				}
			}
			// Equal only if nothing was new in coll2 and every coll1 entry was matched; for coll1
			// {a,b} and coll2 {b,a} result is 2, so true.
			res &= (result == coll1.Count);
			return res;
		}

		/// <summary>
		/// Used in comparing. See <c>CompareStringLists.Compare()</c>
		/// </summary>
		public class CompareResult
		{
			private string data;
			private bool existInColl1;
			private bool existInColl2;

			/// <summary>
			/// Create
			/// </summary>
			public CompareResult(string data, bool existInColl1, bool existInColl2)
			{
				this.data = data;
				this.existInColl1 = existInColl1;
				this.existInColl2 = existInColl2;
			}
			public string Data
			{
				get { return data; }
			}
			public bool ExistInColl1
			{
				get { return existInColl1; }
			}
			public bool ExistInColl2
			{
				get { return existInColl2; }
			}
			/// <summary>
			/// Only this flag can change after construction; Data and ExistInColl1 stay fixed.
			/// </summary>
			public void SetExistInColl2()
			{
				existInColl2 = true;
			}
		}
	}	
}
