/*
 * Describes the shape of a 30-column index result set and supplies two SQL scripts for it from
 * resources under the QueriesAzure prefix. The constructor fills a MetadataColumn array, exposed
 * read-only through Columns. The static CreateDataTable builds an empty DataTable named
 * IndexesAzure with the same names and types in the same order. GetQuery returns the general
 * script unchanged. GetQueryById loads a separate script and passes it through String.Format with
 * a table id. The ordinal constants index both the array and the DataTable columns.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;


namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Defines dataset schema for getting indexes Azure metadata
    /// </summary>
    public class IndexesAzure
    {
        #region Constants

        /// <summary>
        /// Unlike the DbInfo classes, these names are internal. The DataTable is named after the
        /// class, and FILE_NAME is used only by GetQuery, not by GetQueryById.
        /// </summary>
        internal const string TABLE_NAME = "IndexesAzure";
        internal const string FILE_NAME = "indexes_azure.sql";
        /// <summary>
        /// Ordinals from 0 to 29 are contiguous. Each gives the array slot and the DataTable column
        /// position, so an insertion shifts every later constant and both column lists.
        /// </summary>
        internal const int PARENT_TABLE_ID = 0;
        internal const int INDEX_ID = 1;
        internal const int INDEX_NAME = 2;
        internal const int IS_UNIQUE = 3;
        internal const int INDEX_TYPE = 4;
        internal const int FILL_FACTOR = 5;
        internal const int IS_PADDED = 6;
        internal const int IGNORE_DUP_KEY = 7;
        internal const int NO_RECOMPUTE = 8;
        internal const int ALLOW_ROW_LOCKS = 9;
        internal const int ALLOW_PAGE_LOCKS = 10;
        internal const int DATA_SPACE_ID = 11;
        internal const int IS_DISABLED = 12;
        internal const int IS_PRIMARY_KEY = 13;
        internal const int IS_CLUSTERED = 14;
        internal const int IS_UNIQUE_CONSTRAINT = 15;
        /// <summary>
        /// The four bounding-box columns at 16 to 19 are typed Double in both lists.
        /// </summary>
        internal const int BOUNDING_BOX_XMIN = 16;
        internal const int BOUNDING_BOX_YMIN = 17;
        internal const int BOUNDING_BOX_XMAX = 18;
        internal const int BOUNDING_BOX_YMAX = 19;
        /// <summary>
        /// The four grid-level columns at 20 to 23 are carried as strings, not numbers.
        /// </summary>
        internal const int LEVEL1_GRID = 20;
        internal const int LEVEL2_GRID = 21;
        internal const int LEVEL3_GRID = 22;
        internal const int LEVEL4_GRID = 23;
        internal const int CELLS_PER_OBJECT = 24;
        internal const int IS_SPATIAL_INDEX = 25;
        internal const int SPATIAL_INDEX_TYPE = 26;
        internal const int FILTER = 27;
        internal const int DATA_SPACE_NAME = 28;
        /// <summary>
        /// At 29, this is the highest ordinal, and the array size of 30 in the constructor depends
        /// on it.
        /// </summary>
        internal const int DATA_SPACE_IS_DEFAULT = 29;

        #endregion

        #region Members

        /// <summary>
        /// Set once in the constructor. Columns returns a read-only view over this same array on
        /// each access.
        /// </summary>
        private readonly MetadataColumn[] columns;

        #endregion

        #region Properties

        /// <summary>
        /// Returns read only list of dataset columns
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns => Array.AsReadOnly(columns);

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public IndexesAzure()
        {
            // The literal 30 equals DATA_SPACE_IS_DEFAULT + 1. A column added at 30 needs this
            // size raised, or its assignment throws IndexOutOfRangeException.
            columns = new MetadataColumn[30];
            // Each entry passes its own constant as the ordinal. The name and type match the
            // CreateDataTable entry at the same position.
            columns[PARENT_TABLE_ID] = new MetadataColumn(PARENT_TABLE_ID, "parent_table_id", typeof(Int32));
            columns[INDEX_ID] = new MetadataColumn(INDEX_ID, "index_id", typeof(Int32));
            columns[INDEX_NAME] = new MetadataColumn(INDEX_NAME, "index_name", typeof(String));
            columns[IS_UNIQUE] = new MetadataColumn(IS_UNIQUE, "is_unique", typeof(Boolean));
            columns[INDEX_TYPE] = new MetadataColumn(INDEX_TYPE, "index_type", typeof(Byte));
            columns[FILL_FACTOR] = new MetadataColumn(FILL_FACTOR, "fill_factor", typeof(Byte));
            columns[IS_PADDED] = new MetadataColumn(IS_PADDED, "is_padded", typeof(Boolean));
            columns[IGNORE_DUP_KEY] = new MetadataColumn(IGNORE_DUP_KEY, "ignore_dup_key", typeof(Boolean));
            columns[NO_RECOMPUTE] = new MetadataColumn(NO_RECOMPUTE, "no_recompute", typeof(Boolean));
            columns[ALLOW_ROW_LOCKS] = new MetadataColumn(ALLOW_ROW_LOCKS, "allow_row_locks", typeof(Boolean));
            columns[ALLOW_PAGE_LOCKS] = new MetadataColumn(ALLOW_PAGE_LOCKS, "allow_page_locks", typeof(Boolean));            
            columns[DATA_SPACE_ID] = new MetadataColumn(DATA_SPACE_ID, "data_space_id", typeof(Int32));
            columns[IS_DISABLED] = new MetadataColumn(IS_DISABLED, "is_disabled", typeof(Boolean));
            columns[IS_PRIMARY_KEY] = new MetadataColumn(IS_PRIMARY_KEY, "is_primary_key", typeof(Boolean));
            // is_clustered is Int32, not Boolean like the other is_ flags. CreateDataTable uses
            // System.Int32 for it too, so the two agree.
            columns[IS_CLUSTERED] = new MetadataColumn(IS_CLUSTERED, "is_clustered", typeof(Int32));
            columns[IS_UNIQUE_CONSTRAINT] = new MetadataColumn(IS_UNIQUE_CONSTRAINT, "is_unique_constraint", typeof(Boolean));

            // Bounding-box values are Double, matching System.Double in the DataTable.
            columns[BOUNDING_BOX_XMIN] = new MetadataColumn(BOUNDING_BOX_XMIN, "bounding_box_xmin", typeof(Double));
            columns[BOUNDING_BOX_YMIN] = new MetadataColumn(BOUNDING_BOX_YMIN, "bounding_box_ymin", typeof(Double));
            columns[BOUNDING_BOX_XMAX] = new MetadataColumn(BOUNDING_BOX_XMAX, "bounding_box_xmax", typeof(Double));
            columns[BOUNDING_BOX_YMAX] = new MetadataColumn(BOUNDING_BOX_YMAX, "bounding_box_ymax", typeof(Double));
            // Grid levels are strings, matching System.String in CreateDataTable.
            columns[LEVEL1_GRID] = new MetadataColumn(LEVEL1_GRID, "level1_grid", typeof(String));
            columns[LEVEL2_GRID] = new MetadataColumn(LEVEL2_GRID, "level2_grid", typeof(String));
            columns[LEVEL3_GRID] = new MetadataColumn(LEVEL3_GRID, "level3_grid", typeof(String));
            columns[LEVEL4_GRID] = new MetadataColumn(LEVEL4_GRID, "level4_grid", typeof(String));
            columns[CELLS_PER_OBJECT] = new MetadataColumn(CELLS_PER_OBJECT, "cells_per_object", typeof(Int32));
            columns[IS_SPATIAL_INDEX] = new MetadataColumn(IS_SPATIAL_INDEX, "is_spatial_index", typeof(Boolean));
            columns[SPATIAL_INDEX_TYPE] = new MetadataColumn(SPATIAL_INDEX_TYPE, "spatial_index_type", typeof(String));
            // The filter column is a string in both lists.
            columns[FILTER] = new MetadataColumn(FILTER, "filter", typeof(String));
            // These two entries use the keywords string and bool, which name the same types as
            // String and Boolean.
            columns[DATA_SPACE_NAME] = new MetadataColumn(DATA_SPACE_NAME, "data_space_name", typeof(string));
            columns[DATA_SPACE_IS_DEFAULT] = new MetadataColumn(DATA_SPACE_IS_DEFAULT, "data_space_is_default", typeof(bool));
        }
        #endregion

        #region Methods

        /// <summary>
        /// Creates DataTable with needed schema
        /// </summary>
        /// <returns>DataSet table</returns>
        public static DataTable CreateDataTable()
        {
            // This is static and returns an empty 30-column table in ordinal order. The last two
            // columns are given with typeof instead of Type.GetType, which yields the same String
            // and Boolean types.
            return new DataTable(TABLE_NAME)
            {
                Columns =
                {
                    {"parent_table_id", Type.GetType("System.Int32")},
                    {"index_id", Type.GetType("System.Int32")},
                    {"index_name", Type.GetType("System.String")},
                    {"is_unique", Type.GetType("System.Boolean")},
                    {"index_type", Type.GetType("System.Byte")},
                    {"fill_factor", Type.GetType("System.Byte")},
                    {"is_padded", Type.GetType("System.Boolean")},
                    {"ignore_dup_key", Type.GetType("System.Boolean")},
                    {"no_recompute", Type.GetType("System.Boolean")},
                    {"allow_row_locks", Type.GetType("System.Boolean")},
                    {"allow_page_locks", Type.GetType("System.Boolean")},
                    {"data_space_id", Type.GetType("System.Int32")},
                    {"is_disabled", Type.GetType("System.Boolean")},
                    {"is_primary_key", Type.GetType("System.Boolean")},
                    {"is_clustered", Type.GetType("System.Int32")},
                    {"is_unique_constraint", Type.GetType("System.Boolean")},
                    {"bounding_box_xmin", Type.GetType("System.Double")},
                    {"bounding_box_ymin", Type.GetType("System.Double")},
                    {"bounding_box_xmax", Type.GetType("System.Double")},
                    {"bounding_box_ymax", Type.GetType("System.Double")},
                    {"level1_grid", Type.GetType("System.String")},
                    {"level2_grid", Type.GetType("System.String")},
                    {"level3_grid", Type.GetType("System.String")},
                    {"level4_grid", Type.GetType("System.String")},
                    {"cells_per_object", Type.GetType("System.Int32")},
                    {"is_spatial_index", Type.GetType("System.Boolean")},
                    {"spatial_index_type", Type.GetType("System.String")},
                    {"filter", Type.GetType("System.String")},
                    {"data_space_name",typeof(String)},
                    {"data_space_is_default",typeof(Boolean)}
                }
            };
        }

        /// <summary>
        /// Gets SQL query for indexes Azure metadata
        /// </summary>  
        /// <returns>SQL script</returns>
        public static string GetQuery()
        {
            // The resource name becomes
            // "SelsaRen.Common.Scripting.QueriesAzure.indexes_azure.sql". If no resource has that
            // name, the stream is null and the StreamReader constructor throws.
            var reader = new StreamReader(Assembly.GetAssembly(typeof (Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzure." + FILE_NAME));

            var query = reader.ReadToEnd();
            // Closing the reader releases the embedded stream once its whole text is held in
            // query.
            reader.Close();

            // The text comes back exactly as stored. Unlike GetQueryById, no placeholders are
            // substituted.
            return query;
        }

        /// <summary>
        /// Gets SQL query for indexes Azure metadata
        /// </summary>
        /// <param name="id">Table Id</param>
        /// <returns>SQL script</returns>
        internal static string GetQueryById(int id)
        {
            // The resource name is written out in full instead of being built from FILE_NAME,
            // giving "SelsaRen.Common.Scripting.QueriesAzure.indexes_by_id_azure.sql".
            var reader = new StreamReader(Assembly.GetAssembly(typeof (Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.QueriesAzure.indexes_by_id_azure.sql"));

            var query = reader.ReadToEnd();
            // The stream is closed before formatting, so a FormatException below leaves nothing
            // open.
            reader.Close();

            // The script text is the format string, so it must contain {0} where the id goes, and
            // any literal braces must be doubled or Format throws FormatException. For example, id
            // 5 replaces {0} with "5". The invariant culture fixes how the integer is written.
            return String.Format(CultureInfo.InvariantCulture, query, id);
        }

        #endregion
    }
}
