/*
 * Describes the thirteen-column database-information result for the 2008 query set. It holds the
 * eight columns of DbInfo in the same positions, followed by five more from ordinal 8 onward. The
 * ordinals index the columns array, are handed to each MetadataColumn and follow the order of
 * CreateDataTable, so both descriptions line up with a query row. GetQuery loads the statement
 * from the Queries2008 embedded resource, not the one DbInfo reads.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'DbInfo' metadata which can be used to build 'DbInfo' SQL statement for SQL Server 2008 and later
	/// </summary>
	public class DbInfo2008
	{
		internal const string TABLE_NAME = "DbInfo";
		internal const string FILE_NAME = "db_info.sql";

		internal const int DATABASE_ID = 0;
		internal const int DATABASE_NAME = 1;
		internal const int DATABASE_COMPATIBILITY = 2;
		internal const int DATABASE_COLLATION = 3;
		internal const int DATABASE_CREATOR = 4;
		internal const int DATE_CREATED = 5;
		internal const int DATABASE_CREATOR_SID = 6;
		internal const int IS_CASE_INSENSITIVE = 7;
		/// <summary>
		/// Ordinals 0 to 7 match DbInfo one for one, so code that reads those positions works on
		/// rows of either class; the added ordinals continue from 8.
		/// </summary>
		internal const int IS_CDC_ENABLED = 8;
		internal const int IS_AUTO_CLEANUP_ON = 9;
		internal const int RETENTION_PERIOD = 10;
		internal const int RETENTION_PERIOD_UNITS = 11;
		internal const int IS_FULL_TEXT_SEARCH = 12;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'DbInfo' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			// Returns a read-only wrapper over the same array, so callers cannot swap columns but
			// share the MetadataColumn objects.
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DbInfo2008"/> class.
		/// </summary>
		public DbInfo2008()
		{
			// Thirteen slots cover ordinals 0 to 12; a new ordinal needs the length raised, or its
			// assignment throws IndexOutOfRangeException.
			this.columns = new MetadataColumn[13];
			this.columns[DbInfo2008.DATABASE_ID] = new MetadataColumn(DbInfo2008.DATABASE_ID, "database_id", typeof(short));
			this.columns[DbInfo2008.DATABASE_NAME] = new MetadataColumn(DbInfo2008.DATABASE_NAME, "database_name", typeof(string));
			this.columns[DbInfo2008.DATABASE_COMPATIBILITY] = new MetadataColumn(DbInfo2008.DATABASE_COMPATIBILITY, "database_compatibility", typeof(byte));
			this.columns[DbInfo2008.DATABASE_COLLATION] = new MetadataColumn(DbInfo2008.DATABASE_COLLATION, "database_collation", typeof(object));
			this.columns[DbInfo2008.DATABASE_CREATOR] = new MetadataColumn(DbInfo2008.DATABASE_CREATOR, "database_creator", typeof(string));
			this.columns[DbInfo2008.DATE_CREATED] = new MetadataColumn(DbInfo2008.DATE_CREATED, "date_created", typeof(DateTime));
			this.columns[DbInfo2008.DATABASE_CREATOR_SID] = new MetadataColumn(DbInfo2008.DATABASE_CREATOR_SID, "database_creator_sid", typeof(byte[]));
			this.columns[DbInfo2008.IS_CASE_INSENSITIVE] = new MetadataColumn(DbInfo2008.IS_CASE_INSENSITIVE, "is_case_insensitive", typeof(int));
			this.columns[DbInfo2008.IS_CDC_ENABLED] = new MetadataColumn(DbInfo2008.IS_CDC_ENABLED, "is_cdc_enabled", typeof(bool));
			this.columns[DbInfo2008.IS_AUTO_CLEANUP_ON] = new MetadataColumn(DbInfo2008.IS_AUTO_CLEANUP_ON, "is_auto_cleanup_on", typeof(byte));
			this.columns[DbInfo2008.RETENTION_PERIOD] = new MetadataColumn(DbInfo2008.RETENTION_PERIOD, "retention_period", typeof(int));
			this.columns[DbInfo2008.RETENTION_PERIOD_UNITS] = new MetadataColumn(DbInfo2008.RETENTION_PERIOD_UNITS, "retention_period_units", typeof(byte));
			// The column name is "is_fulltext_search", without the underscore the constant has,
			// and it matches the DataTable column name below.
			this.columns[DbInfo2008.IS_FULL_TEXT_SEARCH] = new MetadataColumn(DbInfo2008.IS_FULL_TEXT_SEARCH, "is_fulltext_search", typeof(bool));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'DbInfo' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
			// Named through DbInfo.TABLE_NAME, which holds the same text as this class's own
			// TABLE_NAME, so the table is called "DbInfo" either way.
			return new DataTable(DbInfo.TABLE_NAME)
			{
				Columns =
				{
					{ "database_id", typeof(Int16) },
					{ "database_name", typeof(string) },
					{ "database_compatibility", typeof(byte) },
					{ "database_collation", typeof(object) },
					{ "database_creator", typeof(string) },
					{ "date_created", typeof(DateTime) },
					{ "database_creator_sid", typeof(byte[]) },
					{ "is_case_insensitive", typeof(Int32) },
					{ "is_cdc_enabled", typeof(bool) },
					{ "is_auto_cleanup_on", typeof(byte) },
					{ "retention_period", typeof(int) },
					{ "retention_period_units", typeof(byte) },
					{ "is_fulltext_search", typeof(bool) }
				}
			};
		}

		/// <summary>
		/// Returns 'DbInfo' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			// Same file name as DbInfo's resource, but under the Queries2008 folder; a wrong name
			// yields a null stream, and StreamReader then throws ArgumentNullException.
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.db_info.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}
	}
}
