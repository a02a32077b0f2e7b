using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'DbInfo70' metadata which can be used to build 'DbInfo' SQL statement for SQL Server 7.0 and 2000 databases
	/// </summary>
	public class DbInfo70
	{
		/// <summary>
		/// Uses its own table and file names, unlike DbInfo2008, which shares the DbInfo names.
		/// </summary>
		internal const string TABLE_NAME = "DbInfo70";
		internal const string FILE_NAME = "db_info70.sql";

		internal const int DATABASE_ID = 0;
		internal const int DATABASE_NAME = 1;
		internal const int DATABASE_COMPATIBILITY = 2;
		/// <summary>
		/// Same column positions as DbInfo, so code that reads rows by index works for either
		/// class.
		/// </summary>
		internal const int DATABASE_COLLATION = 3;
		internal const int DATABASE_CREATOR = 4;
		internal const int DATE_CREATED = 5;
		internal const int DATABASE_CREATOR_SID = 6;
		internal const int IS_CASE_INSENSITIVE = 7;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'DbInfo70' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DbInfo70"/> class.
		/// </summary>
		public DbInfo70()
		{
			this.columns = new MetadataColumn[8];
			this.columns[DbInfo70.DATABASE_ID] = new MetadataColumn(DbInfo70.DATABASE_ID, "database_id", typeof(short));
			this.columns[DbInfo70.DATABASE_NAME] = new MetadataColumn(DbInfo70.DATABASE_NAME, "database_name", typeof(string));
			this.columns[DbInfo70.DATABASE_COMPATIBILITY] = new MetadataColumn(DbInfo70.DATABASE_COMPATIBILITY, "database_compatibility", typeof(byte));
			// Collation is typed as string here, while DbInfo and DbInfo2008 use object.
			this.columns[DbInfo70.DATABASE_COLLATION] = new MetadataColumn(DbInfo70.DATABASE_COLLATION, "database_collation", typeof(string));
			this.columns[DbInfo70.DATABASE_CREATOR] = new MetadataColumn(DbInfo70.DATABASE_CREATOR, "database_creator", typeof(string));
			this.columns[DbInfo70.DATE_CREATED] = new MetadataColumn(DbInfo70.DATE_CREATED, "date_created", typeof(DateTime));
			this.columns[DbInfo70.DATABASE_CREATOR_SID] = new MetadataColumn(DbInfo70.DATABASE_CREATOR_SID, "database_creator_sid", typeof(byte[]));
			this.columns[DbInfo70.IS_CASE_INSENSITIVE] = new MetadataColumn(DbInfo70.IS_CASE_INSENSITIVE, "is_case_insensitive", typeof(int));

		}
		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'DbInfo70' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Column order and types must match the constructor, including string for
			// database_collation.
			return new DataTable(DbInfo70.TABLE_NAME)
			{
				Columns =
				{
					{ "database_id", typeof(Int16) },
					{ "database_name", typeof(string) },
					{ "database_compatibility", typeof(byte) },
					{ "database_collation", typeof(string) },
					{ "database_creator", typeof(string) },
					{ "date_created", typeof(DateTime) },
					{ "database_creator_sid", typeof(byte[]) },
					{ "is_case_insensitive", typeof(Int32) }
				}
			};
		}

		/// <summary>
		/// Returns 'DbInfo70' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			// Read from the Queries folder, the same folder as DbInfo's query.
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.db_info70.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}
	}
}
