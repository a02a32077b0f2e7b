using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Data;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// CLRClass FulltextIndexes2008.
	/// </summary>
	public class FulltextIndexes2008
	{
		/// <summary>
		/// Table name.
		/// </summary>
		internal const String TABLE_NAME="FulltextIndexes2008";

		/// <summary>
		/// File name.
		/// </summary>
		internal const String FILE_NAME="fulltext_indexes2008.sql";


        //!!IMPORTANT This order should be kept for compatability between versions

        /// <summary>TABLE_ID</summary>
        internal const int TABLE_ID = 0;
        /// <summary>UNIQUE_INDEX_ID</summary>
        internal const int UNIQUE_INDEX_ID = 1;
        /// <summary>FULLTEXT_CATALOG_ID</summary>
        internal const int FULLTEXT_CATALOG_ID = 2;
        /// <summary>IS_ENABLED</summary>
        internal const int IS_ENABLED = 3;
        /// <summary>CHANGE_TRACKING_STATE</summary>
        internal const int CHANGE_TRACKING_STATE = 4;
        /// <summary>CRAWL_TYPE</summary>
        internal const int CRAWL_TYPE = 5;
        /// <summary>FILEGROUP_ID</summary>
        internal const int FILEGROUP_ID = 6;
        /// <summary>STOPLIST_ID</summary>
        internal const int STOPLIST_ID = 7;
        /// <summary>FULLTEXT_CATALOG_NAME</summary>
        internal const int FULLTEXT_CATALOG_NAME = 8;
        /// <summary>FILEGROUP_NAME</summary>
        internal const int FILEGROUP_NAME = 9;
        /// <summary>STOPLIST_NAME</summary>
        internal const int STOPLIST_NAME = 10;

		/// <summary>
		/// Entry i is the column at ordinal i of the query's result set. Readers index rows by the
		/// constants above, so array order, constant value and query column order must all agree.
		/// </summary>
		private readonly MetadataColumn [] columns;

		/// <summary>Columns</summary>
		/// <remarks>Must be in order exactly as in the query</remarks>
		public ReadOnlyCollection<MetadataColumn> Columns { get { return Array.AsReadOnly(columns); } }

		/// <summary>
		/// Constructor.
		/// </summary>
		public FulltextIndexes2008()
		{
			//!!IMPORTANT change order only here (and query) if you have to

            columns = new [] 
                          { 
                              new MetadataColumn(TABLE_ID, "table_id", typeof (int)),
                              new MetadataColumn(UNIQUE_INDEX_ID, "unique_index_id", typeof (int)),
                              new MetadataColumn(FULLTEXT_CATALOG_ID, "fulltext_catalog_id", typeof (int)),
                              new MetadataColumn(IS_ENABLED, "is_enabled", typeof(bool)),
                              new MetadataColumn(CHANGE_TRACKING_STATE, "change_tracking_state", typeof (string)),
                              new MetadataColumn(CRAWL_TYPE, "crawl_type", typeof (string)),
                              new MetadataColumn(FILEGROUP_ID, "filegroup_id", typeof (int)),
                              new MetadataColumn(STOPLIST_ID, "stoplist_id", typeof (int)),
                              new MetadataColumn(FULLTEXT_CATALOG_NAME, "fulltext_catalog_name", typeof (string)),
                              new MetadataColumn(FILEGROUP_NAME, "filegroup_name", typeof (string)),
                              new MetadataColumn(STOPLIST_NAME, "stoplist_name", typeof (string))
                          };
		}

		/// <summary>
		/// Create schema.
		/// </summary>
		public static DataTable CreateDataTable()
		{
			// The table's column order and names mirror the constructor's list. Code that indexes
			// rows of this table by the ordinal constants depends on that.
			DataTable dt = new DataTable(TABLE_NAME);

            dt.Columns.Add("table_id", Type.GetType("System.Int32"));
            dt.Columns.Add("unique_index_id", Type.GetType("System.Int32"));
            dt.Columns.Add("fulltext_catalog_id", Type.GetType("System.Int32"));
            dt.Columns.Add("is_enabled", Type.GetType("System.Boolean"));
            dt.Columns.Add("change_tracking_state", Type.GetType("System.String"));
            dt.Columns.Add("crawl_type", Type.GetType("System.String"));
            dt.Columns.Add("filegroup_id", Type.GetType("System.Int32"));
            dt.Columns.Add("stoplist_id", Type.GetType("System.Int32"));
            dt.Columns.Add("fulltext_catalog_name", typeof(string));
            dt.Columns.Add("filegroup_name", typeof(string));
            dt.Columns.Add("stoplist_name", typeof(string));

            return dt;
        }

		/// <summary>
		/// Returns a query string depending on a DBMS version.
		/// </summary>
		/// <returns>Query string.</returns>
		public static String GetQuery()
		{
			// The resource name is the default namespace plus folder plus file name. If it does
			// not match, GetManifestResourceStream returns null and the StreamReader constructor
			// throws ArgumentNullException.
			StreamReader sr=new StreamReader(Assembly.GetAssembly(typeof(Scripting)).
				GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.fulltext_indexes2008.sql"));
			string sSQL=sr.ReadToEnd();
			// Closing the reader also closes the underlying resource stream.
			sr.Close();
			return sSQL;
        }

        /// <summary>
        /// Returns a query string for fulltext indexes by table id.
        /// </summary>
        /// <returns>Query string.</returns>
        internal static String GetQueryById(Int32 id)
        {
            // This appends a WHERE clause, so the embedded query must end with no WHERE, GROUP BY
            // or ORDER BY of its own. For id 42 the result is the query followed by "\r\nWHERE
            // t1.object_id=42". The id is an Int32 formatted with the invariant culture, so only
            // digits and an optional minus sign are inserted.
            return (String.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id));
        }
	}
}
