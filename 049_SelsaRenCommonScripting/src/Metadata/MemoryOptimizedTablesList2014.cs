using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.IO;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// List of tables with durability information.
    /// </summary>
	public class MemoryOptimizedTablesList2014
	{
		/// <summary>
		/// Result columns are object_id then durability; the ordinals below index a row in that
		/// order.
		/// </summary>
		internal const string TABLE_NAME = "MemoryOptimizedTablesList2014";
		internal const string FILE_NAME = "memory_optimized_tables2014.sql";

		internal const int OBJECT_ID = 0;
		internal const int DURABILITY = 1;

		private readonly MetadataColumn[] columns;
		/// <summary>
		/// Each call wraps the same array in a new read-only view; callers cannot replace entries.
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns { get => Array.AsReadOnly(columns); }

		public MemoryOptimizedTablesList2014()
		{
			columns = new MetadataColumn[2];
			columns[0] = new MetadataColumn(0, "object_id", typeof(Int32));
			columns[1] = new MetadataColumn(1, "durability", typeof(Int32));
		}
		public static string GetQuery()
		{
			var reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2014.memory_optimized_tables2014.sql"));
			var result = reader.ReadToEnd();
			reader.Close();
			return result;
		}
		public static string GetQuery(string id)
		{
			// The id text is parsed as an integer. Example: "5" yields "...\r\nWHERE t1.object_id=5", so
			// the query must end without a WHERE.
			return $"{GetQuery()}\r\nWHERE t1.object_id={int.Parse(id, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture)}";
		}
	}
}
