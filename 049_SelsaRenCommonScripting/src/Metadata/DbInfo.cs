/*
 * Describes the eight-column database-information result and supplies its SQL text. The same
 * ordinals index the columns array, are passed to each MetadataColumn and match the order in which
 * CreateDataTable adds its DataTable columns, so a row read from the query lines up with both
 * descriptions. GetQuery reads the statement from a resource embedded in the assembly that defines
 * the Scripting type.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// Provides 'DbInfo' metadata which can be used to build 'DbInfo' SQL statement
	/// </summary>
	public class DbInfo
	{
		internal const string TABLE_NAME = "DbInfo";
		internal const string FILE_NAME = "db_info.sql";

		/// <summary>
		/// Each ordinal below is both an index into the columns array and the column position in
		/// CreateDataTable, so the three lists must be changed together.
		/// </summary>
		internal const int DATABASE_ID = 0;
		internal const int DATABASE_NAME = 1;
		internal const int DATABASE_COMPATIBILITY = 2;
		internal const int DATABASE_COLLATION = 3;
		internal const int DATABASE_CREATOR = 4;
		internal const int DATE_CREATED = 5;
		internal const int DATABASE_CREATOR_SID = 6;
		internal const int IS_CASE_INSENSITIVE = 7;

		private readonly MetadataColumn[] columns;

		/// <summary>
		/// Returns list of 'DbInfo' metadata columns
		/// </summary>
		public ReadOnlyCollection<MetadataColumn> Columns
		{
			// Array.AsReadOnly wraps the same array rather than copying it, so callers cannot
			// replace entries but do see the same MetadataColumn objects.
			get { return Array.AsReadOnly(this.columns); }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DbInfo"/> class.
		/// </summary>
		public DbInfo()
		{
			// The length must be the highest ordinal plus one; adding a ninth ordinal without
			// enlarging the array makes its assignment throw IndexOutOfRangeException.
			this.columns = new MetadataColumn[8];
			this.columns[DbInfo.DATABASE_ID] = new MetadataColumn(DbInfo.DATABASE_ID, "database_id", typeof(short));
			this.columns[DbInfo.DATABASE_NAME] = new MetadataColumn(DbInfo.DATABASE_NAME, "database_name", typeof(string));
			this.columns[DbInfo.DATABASE_COMPATIBILITY] = new MetadataColumn(DbInfo.DATABASE_COMPATIBILITY, "database_compatibility", typeof(byte));
			this.columns[DbInfo.DATABASE_COLLATION] = new MetadataColumn(DbInfo.DATABASE_COLLATION, "database_collation", typeof(object));
			this.columns[DbInfo.DATABASE_CREATOR] = new MetadataColumn(DbInfo.DATABASE_CREATOR, "database_creator", typeof(string));
			this.columns[DbInfo.DATE_CREATED] = new MetadataColumn(DbInfo.DATE_CREATED, "date_created", typeof(DateTime));
			this.columns[DbInfo.DATABASE_CREATOR_SID] = new MetadataColumn(DbInfo.DATABASE_CREATOR_SID, "database_creator_sid", typeof(byte[]));
			this.columns[DbInfo.IS_CASE_INSENSITIVE] = new MetadataColumn(DbInfo.IS_CASE_INSENSITIVE, "is_case_insensitive", typeof(int));
		}

		/// <summary>
		/// Creates a new empty instance of <see cref="T:System.Data.DataTable"/> with 'DbInfo' columns
		/// </summary>
		/// <returns></returns>
		public static DataTable CreateDataTable()
		{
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
					{ "is_case_insensitive", typeof(Int32) }
				}
			};
		}

		/// <summary>
		/// Returns 'DbInfo' SQL statement
		/// </summary>
		/// <returns></returns>
		public static string GetQuery()
		{
			// If no resource has exactly this name, GetManifestResourceStream returns null and the
			// StreamReader constructor throws ArgumentNullException.
			StreamReader reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.db_info.sql"));
			string query = reader.ReadToEnd();
			reader.Close();
			return query;
		}
	}
}
