using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Data;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// CLRClass Indexes2000.
	/// </summary>
	public class Indexes2000
	{
		/// <summary>
		/// Table name.
		/// </summary>
		internal const String TABLE_NAME="Indexes2000";

		/// <summary>
		/// File name.
		/// </summary>
		internal const String FILE_NAME="indexes2000.sql";


		//!!IMPORTANT This order should be kept for compatability between versions

		/// <summary>PARENT_TABLE_ID</summary>
		internal const int PARENT_TABLE_ID=0;
		/// <summary>INDEX_ID</summary>
		internal const int INDEX_ID=1;
		/// <summary>INDEX_NAME</summary>
		internal const int INDEX_NAME=2;
		/// <summary>IS_UNIQUE</summary>
		internal const int IS_UNIQUE=3;
		/// <summary>IS_CLUSTERED</summary>
		internal const int IS_CLUSTERED=4;
		/// <summary>ROW_COUNT</summary>
		internal const int ROW_COUNT=5;
		/// <summary>FILL_FACTOR</summary>
		internal const int FILL_FACTOR=6;
		/// <summary>IS_PADDED</summary>
		internal const int IS_PADDED=7;
		/// <summary>IGNORE_DUPLICATE_KEY</summary>
		internal const int IGNORE_DUPLICATE_KEY=8;
		/// <summary>NO_RECOMPUTE</summary>
		internal const int NO_RECOMPUTE=9;
		/// <summary>FILE_GROUP_ID</summary>
		internal const int FILE_GROUP_ID=10;
		/// <summary>IS_PK</summary>
		internal const int IS_PK=11;
		/// <summary>IS_UK</summary>
		internal const int IS_UK=12;
		/// <summary>IS_INDEX</summary>
		internal const int IS_INDEX=13;
		/// <summary>FILE_GROUP_NAME</summary>
		internal const int FILE_GROUP_NAME=14;

		/// <summary>
		/// The ordinals are literals and must stay equal to the constants above. The flag columns
		/// are int rather than bool, and index_id and file_group_id are short. A reader must unbox
		/// each value with exactly these types.
		/// </summary>
		private readonly MetadataColumn [] columns;

		/// <summary>Columns</summary>
		/// <remarks>Must be in order exactly as in the query</remarks>
		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(columns); } }

		/// <summary>
		/// Constructor.
		/// </summary>
		public Indexes2000()
		{
			//!!IMPORTANT change order only here (and query) if you have to

			columns=new MetadataColumn [] 
                          { 
                              new MetadataColumn(0, "parent_table_id", typeof (int)),
                              new MetadataColumn(1, "index_id", typeof (short)),
                              new MetadataColumn(2, "index_name", typeof (string)),
                              new MetadataColumn(3, "is_unique", typeof (int)),
                              new MetadataColumn(4, "is_clustered", typeof (int)),
                              new MetadataColumn(5, "row_count", typeof (long)),
                              new MetadataColumn(6, "fill_factor", typeof (byte)),
                              new MetadataColumn(7, "is_padded", typeof (int)),
                              new MetadataColumn(8, "ignore_duplicate_key", typeof (int)),
                              new MetadataColumn(9, "no_recompute", typeof (int)),
                              new MetadataColumn(10, "file_group_id", typeof (short)),
                              new MetadataColumn(11, "is_pk", typeof (int)),
                              new MetadataColumn(12, "is_uk", typeof (int)),
                              new MetadataColumn(13, "is_index", typeof (int)),
                              new MetadataColumn(14, "file_group_name", typeof (string))
                          };
        }

		/// <summary>
		/// Create schema.
		/// </summary>
		public static DataTable CreateDataTable()
		{
            // These types match the constructor list one to one: Int16 for index_id and
            // file_group_id, Int64 for row_count and Byte for fill_factor.
            DataTable dt=new DataTable(TABLE_NAME);

            dt.Columns.Add("parent_table_id", Type.GetType("System.Int32"));
	        dt.Columns.Add("index_id", Type.GetType("System.Int16"));
	        dt.Columns.Add("index_name", Type.GetType("System.String"));
	        dt.Columns.Add("is_unique", Type.GetType("System.Int32"));
	        dt.Columns.Add("is_clustered", Type.GetType("System.Int32"));
	        dt.Columns.Add("row_count", Type.GetType("System.Int64"));
	        dt.Columns.Add("fill_factor", Type.GetType("System.Byte"));
	        dt.Columns.Add("is_padded", Type.GetType("System.Int32"));
	        dt.Columns.Add("ignore_duplicate_key", Type.GetType("System.Int32"));
            dt.Columns.Add("no_recompute", Type.GetType("System.Int32"));
            dt.Columns.Add("file_group_id", Type.GetType("System.Int16"));
            dt.Columns.Add("is_pk", Type.GetType("System.Int32"));
            dt.Columns.Add("is_uk", Type.GetType("System.Int32"));
            dt.Columns.Add("is_index", Type.GetType("System.Int32"));
            dt.Columns.Add("file_group_name", typeof(string));

            return dt;
        }

		/// <summary>
		/// Returns a query string depending on a DBMS version.
		/// </summary>
		/// <returns>Query string.</returns>
		public static String GetQuery()
		{
			// A wrong resource path gives a null stream, and the StreamReader constructor throws
			// ArgumentNullException.
			StreamReader sr=new StreamReader(Assembly.GetAssembly(typeof(Scripting)).
				GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.indexes2000.sql"));
			string sSQL=sr.ReadToEnd();
			sr.Close();

			return sSQL;
        }

        /// <summary>
        /// Returns a query string for specific object ID.
        /// </summary>
        /// <returns>Query string.</returns>
        internal static String GetQueryById(Int32 id)
        {
            // This uses a separate embedded query rather than appending a filter to the general
            // one.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).
                GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.indexes_by_id2000.sql"));
            string sSQL = sr.ReadToEnd();
            sr.Close();

			// The whole resource text is used as a composite format string. Any literal brace in
			// the SQL must be written doubled ("{{" or "}}"), or Format throws FormatException.
			// The id is substituted at {0}.
			return (String.Format(CultureInfo.InvariantCulture, sSQL, id));
        }
	}
}
