using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Scripting.Metadata
{
	/// <summary>
	/// CLRClass Indexes2008.
	/// </summary>
	public class Indexes2008
	{
        /// <summary>
		/// Table name.
		/// </summary>
		internal const String TABLE_NAME="Indexes2008";
        /// <summary>
		/// File name.
		/// </summary>
		internal const String FILE_NAME="indexes2008.sql";


        //!!IMPORTANT This order should be kept for compatability between versions

        /// <summary>PARENT_TABLE_ID</summary>
        internal const int PARENT_TABLE_ID = 0;
        /// <summary>INDEX_ID</summary>
        internal const int INDEX_ID = 1;
        /// <summary>INDEX_NAME</summary>
        internal const int INDEX_NAME = 2;
        /// <summary>IS_UNIQUE</summary>
        internal const int IS_UNIQUE = 3;
        /// <summary>INDEX_TYPE</summary>
        internal const int INDEX_TYPE = 4;
        /// <summary>FILL_FACTOR</summary>
        internal const int FILL_FACTOR = 5;
        /// <summary>IS_PADDED</summary>
        internal const int IS_PADDED = 6;
        /// <summary>IGNORE_DUP_KEY</summary>
        internal const int IGNORE_DUP_KEY = 7;
        /// <summary>NO_RECOMPUTE</summary>
        internal const int NO_RECOMPUTE = 8;
        /// <summary>ALLOW_ROW_LOCKS</summary>
        internal const int ALLOW_ROW_LOCKS = 9;
        /// <summary>ALLOW_PAGE_LOCKS</summary>
        internal const int ALLOW_PAGE_LOCKS = 10;
        /// <summary>DATA_SPACE_ID</summary>
        internal const int DATA_SPACE_ID = 11;
        /// <summary>IS_DISABLED</summary>
        internal const int IS_DISABLED = 12;
        /// <summary>IS_PRIMARY_KEY</summary>
        internal const int IS_PRIMARY_KEY = 13;
        /// <summary>IS_CLUSTERED</summary>
        internal const int IS_CLUSTERED = 14;
        /// <summary>IS_UNIQUE_CONSTRAINT</summary>
        internal const int IS_UNIQUE_CONSTRAINT = 15;
        /// <summary>BOUNDING_BOX_XMIN</summary>
        internal const int BOUNDING_BOX_XMIN = 16;
        /// <summary>BOUNDING_BOX_YMIN</summary>
        internal const int BOUNDING_BOX_YMIN = 17;
        /// <summary>BOUNDING_BOX_XMAX</summary>
        internal const int BOUNDING_BOX_XMAX = 18;
        /// <summary>BOUNDING_BOX_YMAX</summary>
        internal const int BOUNDING_BOX_YMAX = 19;
        /// <summary>LEVEL1_GRID</summary>
        internal const int LEVEL1_GRID = 20;
        /// <summary>LEVEL2_GRID</summary>
        internal const int LEVEL2_GRID = 21;
        /// <summary>LEVEL3_GRID</summary>
        internal const int LEVEL3_GRID = 22;
        /// <summary>LEVEL4_GRID</summary>
        internal const int LEVEL4_GRID = 23;
        /// <summary>CELLS_PER_OBJECT</summary>
        internal const int CELLS_PER_OBJECT = 24;
        /// <summary>IS_SPATIAL_INDEX</summary>
        internal const int IS_SPATIAL_INDEX = 25;
        /// <summary>SPATIAL_INDEX_TYPE</summary>
        internal const int SPATIAL_INDEX_TYPE = 26;
        /// <summary>FILTER</summary>
        internal const int FILTER = 27;
        /// <summary>DATA_SPACE_NAME</summary>
        internal const int DATA_SPACE_NAME = 28;
        /// <summary>DATA_SPACE_IS_DEFAULT</summary>
        internal const int DATA_SPACE_IS_DEFAULT = 29;

        /// <summary>
        /// This is a protected List rather than an array, so a derived class can extend the layout.
        /// Any column it appends must follow ordinal 29 to keep the existing ordinals valid.
        /// </summary>
        protected readonly List<MetadataColumn> columns;

        /// <summary>Columns</summary>
        /// <remarks>Must be in order exactly as in the query</remarks>
        public ReadOnlyCollection<MetadataColumn> Columns { get { return new ReadOnlyCollection<MetadataColumn>(columns); } }

        /// <summary>
		/// Constructor.
		/// </summary>
		public Indexes2008()
        {
            //!!IMPORTANT change order only here (and query) if you have to
            columns = new List<MetadataColumn>();
            // Each ordinal here must equal its constant and its position in the list. Inserting a
            // column in the middle shifts every constant after it.
            columns.Add(new MetadataColumn(0, "parent_table_id", typeof (int)));
            columns.Add(new MetadataColumn(1, "index_id", typeof (int)));
            columns.Add(new MetadataColumn(2, "index_name", typeof (string)));
            columns.Add(new MetadataColumn(3, "is_unique", typeof (bool)));
            columns.Add(new MetadataColumn(4, "index_type", typeof (byte)));
            columns.Add(new MetadataColumn(5, "fill_factor", typeof (byte)));
            columns.Add(new MetadataColumn(6, "is_padded", typeof (bool)));
            columns.Add(new MetadataColumn(7, "ignore_dup_key", typeof (bool)));
            columns.Add(new MetadataColumn(8, "no_recompute", typeof (bool)));
            columns.Add(new MetadataColumn(9, "allow_row_locks", typeof (bool)));
            columns.Add(new MetadataColumn(10, "allow_page_locks", typeof (bool)));
            columns.Add(new MetadataColumn(11, "data_space_id", typeof (int)));
            columns.Add(new MetadataColumn(12, "is_disabled", typeof (bool)));
            columns.Add(new MetadataColumn(13, "is_primary_key", typeof (bool)));
            columns.Add(new MetadataColumn(14, "is_clustered", typeof (int)));
            columns.Add(new MetadataColumn(15, "is_unique_constraint", typeof (bool)));
            // The bounding box and grid columns apply to spatial indexes. The query supplies them
            // at these positions even for other index types, so later ordinals stay fixed.
            columns.Add(new MetadataColumn(16, "bounding_box_xmin", typeof (double)));
            columns.Add(new MetadataColumn(17, "bounding_box_ymin", typeof (double)));
            columns.Add(new MetadataColumn(18, "bounding_box_xmax", typeof (double)));
            columns.Add(new MetadataColumn(19, "bounding_box_ymax", typeof (double)));
            columns.Add(new MetadataColumn(20, "level1_grid", typeof (string)));
            columns.Add(new MetadataColumn(21, "level2_grid", typeof (string)));
            columns.Add(new MetadataColumn(22, "level3_grid", typeof (string)));
            columns.Add(new MetadataColumn(23, "level4_grid", typeof (string)));
            columns.Add(new MetadataColumn(24, "cells_per_object", typeof (int)));
            columns.Add(new MetadataColumn(25, "is_spatial_index", typeof (bool)));
            columns.Add(new MetadataColumn(26, "spatial_index_type", typeof (string)));
            // The filter text is carried as a string.
            columns.Add(new MetadataColumn(27, "filter", typeof (string)));
            columns.Add(new MetadataColumn(28, "data_space_name", typeof (string)));
            // data_space_is_default is the last column. New columns go after it.
            columns.Add(new MetadataColumn(29, "data_space_is_default", typeof (bool)));
		}

		/// <summary>
		/// Create schema.
		/// </summary>
		public static DataTable CreateDataTable()
		{
			// Column types and order mirror the constructor list, from parent_table_id at 0 to
			// data_space_is_default at 29.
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
	        dt.Columns.Add("bounding_box_xmin", Type.GetType("System.Double"));
	        dt.Columns.Add("bounding_box_ymin", Type.GetType("System.Double"));
	        dt.Columns.Add("bounding_box_xmax", Type.GetType("System.Double"));
	        dt.Columns.Add("bounding_box_ymax", Type.GetType("System.Double"));
	        dt.Columns.Add("level1_grid", Type.GetType("System.String"));
	        dt.Columns.Add("level2_grid", Type.GetType("System.String"));
	        dt.Columns.Add("level3_grid", Type.GetType("System.String"));
	        dt.Columns.Add("level4_grid", Type.GetType("System.String"));
	        dt.Columns.Add("cells_per_object", Type.GetType("System.Int32"));
	        dt.Columns.Add("is_spatial_index", Type.GetType("System.Boolean"));
	        dt.Columns.Add("spatial_index_type", Type.GetType("System.String"));
	        dt.Columns.Add("filter", Type.GetType("System.String"));
            dt.Columns.Add("data_space_name", typeof(string));
            dt.Columns.Add("data_space_is_default", typeof(bool));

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
				GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.indexes2008.sql"));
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
            // This is a separate embedded query keyed by table id. It is not the general query
            // with a filter appended.
            StreamReader sr = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).
                GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2008.indexes_by_id2008.sql"));
            string sSQL = sr.ReadToEnd();
            sr.Close();

            // The resource text is a composite format string. Literal braces in it must be
            // doubled, and {0} receives the id.
            return (String.Format(CultureInfo.InvariantCulture, sSQL, id));
        }
	}
}
