using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'DefaultConstraints2005' metadata which can be used to build 'DefaultConstraints2005' SQL statement for SQL Server 2005 and later
	/// </summary>
	public class DefaultConstraints2005
	{
		/// <summary>
		/// Layout for default constraints from the Queries2005 resources, with one more column than
		/// the 2000 variant.
		/// </summary>
		internal const string TABLE_NAME = "DefaultConstraints2005";
		internal const string FILE_NAME = "default_constraints2005.sql";

		internal const int DEFAULT_CONSTRAINT_ID = 0;
		internal const int DEFAULT_CONSTRAINT_NAME = 1;
		internal const int PARENT_TABLE_ID = 2;
		internal const int PARENT_COLUMN_ID = 3;
		internal const int DEFINITION = 4;
		/// <summary>
		/// Extra column at position 5; indexes 0 to 4 line up with DefaultConstraints2000.
		/// </summary>
		internal const int IS_SYSTEM_NAMED = 5;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'DefaultConstraints2005' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DefaultConstraints2005"/> class.
		/// </summary>
		public DefaultConstraints2005()
		{
			this.columns = new MetadataColumn[6];
			this.columns[DefaultConstraints2005.DEFAULT_CONSTRAINT_ID] = new MetadataColumn(DefaultConstraints2005.DEFAULT_CONSTRAINT_ID, "default_constraint_id", typeof(int));
			this.columns[DefaultConstraints2005.DEFAULT_CONSTRAINT_NAME] = new MetadataColumn(DefaultConstraints2005.DEFAULT_CONSTRAINT_NAME, "default_constraint_name", typeof(string));
			this.columns[DefaultConstraints2005.PARENT_TABLE_ID] = new MetadataColumn(DefaultConstraints2005.PARENT_TABLE_ID, "parent_table_id", typeof(int));
			// Declared int here, where the 2000 variant uses short.
			this.columns[DefaultConstraints2005.PARENT_COLUMN_ID] = new MetadataColumn(DefaultConstraints2005.PARENT_COLUMN_ID, "parent_column_id", typeof(int));
			this.columns[DefaultConstraints2005.DEFINITION] = new MetadataColumn(DefaultConstraints2005.DEFINITION, "definition", typeof(string));
			this.columns[DefaultConstraints2005.IS_SYSTEM_NAMED] = new MetadataColumn(DefaultConstraints2005.IS_SYSTEM_NAMED, "is_system_named", typeof(bool));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'DefaultConstraints2005' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Must stay in the same order and use the same types as the constructor's six columns.
			return new DataTable(DefaultConstraints2005.TABLE_NAME)
			{
				Columns =
				{
					{ "default_constraint_id", typeof(Int32) },
					{ "default_constraint_name", typeof(string) },
					{ "parent_table_id", typeof(Int32) },
					{ "parent_column_id", typeof(Int32) },
					{ "definition", typeof(string) },
					{ "is_system_named", typeof(bool) }
				}
			};
		}

		/// <summary>
		/// Returns 'DefaultConstraints2005' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.default_constraints2005.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}

		/// <summary>
		/// Returns 'DefaultConstraints2005' SQL statement filtered by id
		/// </summary>
		/// <returns></returns>
		internal static string GetQueryById(int id)
		{
			// Adds a WHERE clause, so the embedded query must not already have one; the 2000
			// variant adds AND instead. For example, id 7 adds "WHERE t1.parent_object_id=7".
			return String.Format(CultureInfo.InvariantCulture,
				"{0}\r\nWHERE t1.parent_object_id={1}",
				DefaultConstraints2005.GetQuery(),
				id);
		}
	}
}
