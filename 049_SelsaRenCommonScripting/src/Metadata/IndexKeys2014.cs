/*
 * Derives the 2014 index-key queries from the 2008 ones by rewriting the index type filter.
 */
using System;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Index key columns.
	/// </summary>
	public class IndexKeys2014 : IndexKeys2012
	{
		public static string GetQuery()
		{
			return UpgradeQuery(IndexKeys2008.GetQuery());
		}
		internal static string GetQueryById(Int32 id)
		{
			return UpgradeQuery(IndexKeys2008.GetQueryById(id));
		}
		private static string UpgradeQuery(string sql2008)
		{
			// Only the exact text "between 1 and 2" is rewritten, to the list 1, 2, 5, 6, 7; a
			// null query passes through as null.
			if (sql2008 != null)
			{
				return sql2008.Replace("t1.[type] between 1 and 2", "t1.[type] in (1, 2, 5, 6, 7)");
			}
			else
			{
				return null;
			}
		}
	}
}
