/*
 * Adds bucket_count at ordinal 30 to the Indexes2012 columns. It builds the index query from an
 * embedded script whose literal {0} marker is either removed or replaced by an object_id filter.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Index.
	/// </summary>
	public class Indexes2014 : Indexes2012
	{
		internal const int BUCKET_COUNT = 30;

		public Indexes2014() : base()
		{
			columns.Add(new MetadataColumn(BUCKET_COUNT, "bucket_count", typeof(Int32)));
		}
		private static string GetRawQuery()
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2014.indexes2014.sql"));
			var result = reader.ReadToEnd();
			reader.Close();
			return result;
		}

		/// <summary>
		/// Gets script for reading all indexes
		/// </summary>
		public static string GetQuery()
		{
			return GetRawQuery().Replace("{0}", "");
		}

		internal static string GetQueryById(Int32 id)
		{
			// This is a plain Replace, not string.Format, so id 42 turns {0} into "and
			// t1.[object_id]=42".
			return GetRawQuery().Replace("{0}", "and t1.[object_id]=" + id);
		}
		internal static bool IsHashIndex(DbDataReader rd)
		{
			// The unboxing cast throws when ordinal 4 holds DBNull or any type other than Byte.
			return (Byte)rd[4] == 7;
		}
	}
}
