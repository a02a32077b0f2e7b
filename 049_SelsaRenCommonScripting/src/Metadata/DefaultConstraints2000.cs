using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'DefaultConstraints2000' metadata which can be used to build 'DefaultConstraints2000' SQL statement
	/// </summary>
	public class DefaultConstraints2000
	{
		/// <summary>
		/// Layout for default constraints read from the Queries resources.
		/// </summary>
		internal const string TABLE_NAME = "DefaultConstraints2000";
		internal const string FILE_NAME = "default_constraints2000.sql";

		internal const int DEFAULT_CONSTRAINT_ID = 0;
		internal const int DEFAULT_CONSTRAINT_NAME = 1;
		internal const int PARENT_TABLE_ID = 2;
		internal const int PARENT_COLUMN_ID = 3;
		internal const int DEFINITION = 4;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'DefaultConstraints2000' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DefaultConstraints2000"/> class.
		/// </summary>
		public DefaultConstraints2000()
		{
			this.columns = new MetadataColumn[5];
			this.columns[DefaultConstraints2000.DEFAULT_CONSTRAINT_ID] = new MetadataColumn(DefaultConstraints2000.DEFAULT_CONSTRAINT_ID, "default_constraint_id", typeof(int));
			this.columns[DefaultConstraints2000.DEFAULT_CONSTRAINT_NAME] = new MetadataColumn(DefaultConstraints2000.DEFAULT_CONSTRAINT_NAME, "default_constraint_name", typeof(string));
			this.columns[DefaultConstraints2000.PARENT_TABLE_ID] = new MetadataColumn(DefaultConstraints2000.PARENT_TABLE_ID, "parent_table_id", typeof(int));
			// parent_column_id is short here, while the 2005 variant uses int.
			this.columns[DefaultConstraints2000.PARENT_COLUMN_ID] = new MetadataColumn(DefaultConstraints2000.PARENT_COLUMN_ID, "parent_column_id", typeof(short));
			this.columns[DefaultConstraints2000.DEFINITION] = new MetadataColumn(DefaultConstraints2000.DEFINITION, "definition", typeof(string));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'DefaultConstraints2000' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// The Int16 type for parent_column_id matches the constructor; both must change
			// together.
			return new DataTable(DefaultConstraints2000.TABLE_NAME)
			{
				Columns =
				{
					{ "default_constraint_id", typeof(Int32) },
					{ "default_constraint_name", typeof(string) },
					{ "parent_table_id", typeof(Int32) },
					{ "parent_column_id", typeof(Int16) },
					{ "definition", typeof(string) }
				}
			};
		}

		/// <summary>
		/// Returns 'DefaultConstraints2000' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			// Loaded again from the assembly on every call; the text is not cached.
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.default_constraints2000.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Returns 'DefaultConstraints2000' SQL statement filtered by id
		/// </summary>
		/// <returns></returns>
		internal static string GetQueryById(int id)
		{
			// Adds an AND clause on parent_obj, so the embedded query must end inside a WHERE
			// clause. For example, id 42 adds "AND t1.parent_obj=42" on a new line.
			return String.Format(CultureInfo.InvariantCulture,
				"{0}\r\nAND t1.parent_obj={1}",
				DefaultConstraints2000.GetQuery(),
				id);
		}
	}
}
