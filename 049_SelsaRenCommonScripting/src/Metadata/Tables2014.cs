using System;

using System.IO;
using System.Reflection;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Defines the tables metadata structure for SQL Server 2014
	/// </summary>
	public class Tables2014: Tables2012
	{
        #region Constants
		/// <summary>
		/// Numbering continues after the base layout's columns, and these two are appended last.
		/// </summary>
		internal const int IS_MEMORY_OPTIMIZED = 28;
		internal const int DURABILITY = 29;
        #endregion
		
		/// <summary>
		/// Initializes a new instance of the Tables2014 class
		/// </summary>
		public Tables2014() : base()
		{
			// base() has already run at this point, so these two columns follow every column the
			// base constructor added.
			columns.Add(new MetadataColumn(IS_MEMORY_OPTIMIZED, "is_memory_optimized", typeof(bool)));
			columns.Add(new MetadataColumn(DURABILITY, "durability", typeof(string)));
		}

		/// <summary>
		/// Use to get the query to fill the Metadata with 
		/// table objects
		/// </summary>
		/// <returns></returns>
		public static new string GetQuery()
		{
			// This method hides the base GetQuery instead of overriding it, so a call made through
			// Tables2012 still gets the base query.
			StreamReader reader;
			reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2014.tables2014.sql"));
			String query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

        internal static string GetQueryById(int id)
        {
            // Filters this class's query. The WHERE assumes that query has none of its own and
            // aliases its table t1.
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}
