using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Data;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// CLRClass Indexes2005.
	/// </summary>
	public class Indexes2005
	{
		/// <summary>
		/// Table name.
		/// </summary>
		internal const String TABLE_NAME="Indexes2005";

		/// <summary>
		/// File name.
		/// </summary>
		internal const String FILE_NAME="indexes2005.sql";


		//!!IMPORTANT This order should be kept for compatability between versions

		/// <summary>PARENT_TABLE_ID</summary>
		internal const int PARENT_TABLE_ID=0;
		/// <summary>INDEX_ID</summary>
		internal const int INDEX_ID=1;
		/// <summary>INDEX_NAME</summary>
		internal const int INDEX_NAME=2;
		/// <summary>IS_UNIQUE</summary>
		internal const int IS_UNIQUE=3;
		/// <summary>INDEX_TYPE</summary>
		internal const int INDEX_TYPE=4;
		/// <summary>FILL_FACTOR</summary>
		internal const int FILL_FACTOR=5;
		/// <summary>IS_PADDED</summary>
		internal const int IS_PADDED=6;
		/// <summary>IGNORE_DUP_KEY</summary>
		internal const int IGNORE_DUP_KEY=7;
		/// <summary>NO_RECOMPUTE</summary>
		internal const int NO_RECOMPUTE=8;
		/// <summary>ALLOW_ROW_LOCKS</summary>
		internal const int ALLOW_ROW_LOCKS=9;
		/// <summary>ALLOW_PAGE_LOCKS</summary>
		internal const int ALLOW_PAGE_LOCKS=10;
		/// <summary>DATA_SPACE_ID</summary>
		internal const int DATA_SPACE_ID=11;
		/// <summary>IS_DISABLED</summary>
		internal const int IS_DISABLED=12;
		/// <summary>IS_PRIMARY_KEY</summary>
		internal const int IS_PRIMARY_KEY=13;
		/// <summary>IS_CLUSTERED</summary>
		internal const int IS_CLUSTERED=14;
		/// <summary>IS_UNIQUE_CONSTRAINT</summary>
		internal const int IS_UNIQUE_CONSTRAINT=15;
		/// <summary>DATA_SPACE_NAME</summary>
		internal const int DATA_SPACE_NAME=16;

		/// <summary>
		/// Entry i is query ordinal i. is_clustered is int while the other flags are bool, so a
		/// reader must unbox ordinal 14 as int.
		/// </summary>
		private readonly MetadataColumn [] columns;

		/// <summary>Columns</summary>
		/// <remarks>Must be in order exactly as in the query</remarks>
		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(columns); } }

		/// <summary>
		/// Constructor.
		/// </summary>
		public Indexes2005()
		{
			//!!IMPORTANT change order only here (and query) if you have to

            columns = new [] 
                          { 
                              new MetadataColumn(0, "parent_table_id", typeof (int)),
                              new MetadataColumn(1, "index_id", typeof (int)),
                              new MetadataColumn(2, "index_name", typeof (string)),
                              new MetadataColumn(3, "is_unique", typeof (bool)),
                              new MetadataColumn(4, "index_type", typeof (byte)),
                              new MetadataColumn(5, "fill_factor", typeof (byte)),
                              new MetadataColumn(6, "is_padded", typeof (bool)),
                              new MetadataColumn(7, "ignore_dup_key", typeof (bool)),
                              new MetadataColumn(8, "no_recompute", typeof (bool)),
                              new MetadataColumn(9, "allow_row_locks", typeof (bool)),
                              new MetadataColumn(10, "allow_page_locks", typeof (bool)),
                              new MetadataColumn(11, "data_space_id", typeof (int)),
                              new MetadataColumn(12, "is_disabled", typeof (bool)),
                              new MetadataColumn(13, "is_primary_key", typeof (bool)),
                              new MetadataColumn(14, "is_clustered", typeof (int)),
                              new MetadataColumn(15, "is_unique_constraint", typeof (bool)),
                              new MetadataColumn(16, "data_space_name", typeof (string))
                          };
        }

		/// <summary>
		/// Create schema.
		/// </summary>
		public static DataTable CreateDataTable()
		{
			// Column types and order follow the constructor list, including Int32 for is_clustered
			// and Byte for index_type and fill_factor.
			DataTable dt=new DataTable(TABLE_NAME);

            dt.Columns.Add("parent_table_id", Type.GetType("System.Int32"));
	        dt.Columns.Add("index_id", Type.GetType("System.Int32"));
	        dt.Columns.Add("index_name", Type.GetType("System.String"));
	        dt.Columns.Add("is_unique", Type.GetType("System.Boolean"));
	        dt.Columns.Add("index_type", Type.GetType("System.Byte"));
	        dt.Columns.Add("fill_factor", Type.GetType("System.Byte"));
	        dt.Columns.Add("is_padded", Type.GetType("System.Boolean"));
	        dt.Columns.Add("ignore_dup_key", Type.GetType("System.Boolean"));
	        dt.Columns.Add("no_recompute", Type.GetType("System.Boolean"));
	        dt.Columns.Add("allow_row_locks", Type.GetType("System.Boolean"));
	        dt.Columns.Add("allow_page_locks", Type.GetType("System.Boolean"));
	        dt.Columns.Add("data_space_id", Type.GetType("System.Int32"));
            dt.Columns.Add("is_disabled", Type.GetType("System.Boolean"));
            dt.Columns.Add("is_primary_key", Type.GetType("System.Boolean"));
	        dt.Columns.Add("is_clustered", Type.GetType("System.Int32"));
	        dt.Columns.Add("is_unique_constraint", Type.GetType("System.Boolean"));
            dt.Columns.Add("data_space_name", typeof(string));

            return dt;
        }

		/// <summary>
		/// Returns a query string depending on a DBMS version.
		/// </summary>
		/// <returns>Query string.</returns>
		public static String GetQuery()
		{
			// A misnamed resource gives a null stream and an exception from the StreamReader
			// constructor.
			StreamReader sr=new StreamReader(Assembly.GetAssembly(typeof(Scripting)).
				GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.indexes2005.sql"));
			string sSQL=sr.ReadToEnd();
			sr.Close();

			return sSQL;
		}

		/// <summary>
		/// Returns a query string for a given table.
		/// </summary>
		/// <returns>Query string.</returns>
		internal static String GetQueryById(Int32 id)
		{
			// This appends "and", not "WHERE", so the embedded query must already end inside a
			// WHERE clause. For id 3 this adds "\r\nand t1.object_id=3".
			return (String.Format(CultureInfo.InvariantCulture, "{0}\r\nand t1.object_id={1}", GetQuery(), id));
		}
	}
}
