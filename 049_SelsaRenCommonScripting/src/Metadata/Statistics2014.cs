/*
 * Describes the nine-column shape of statistics metadata and supplies the SQL that fills it. The
 * constructor builds a MetadataColumn array indexed by the integer constants, Columns exposes that
 * array read-only, and CreateDataTable builds a DataTable with the same column order. GetQuery
 * loads the query text from an embedded resource, and GetQueryById narrows it to one object by
 * appending a filter, so it depends on how that resource text ends.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using System.IO;
using System.Data;
using System.Reflection;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
    /// <summary>
    /// Table containing statistics info
    /// </summary>
    public class Statistics2014
    {   
        #region Constants

        internal const string TABLE_NAME = "Statistics2014";

        /// <summary>
        /// The name of the .sql file in the program resources that 
        /// contains the query to fill this info
        /// </summary>
        internal const string FILE_NAME = "statistics2014.sql";

        /// <summary>
        /// Each constant is both the array slot in columns and the position of the same column in
        /// CreateDataTable, so both lists must keep this order.
        /// </summary>
        internal const int ID_OF_OBJECT = 0;
        internal const int NAME_OF_OBJECT = 1;
        internal const int STATISTICS_NAME = 2;
        internal const int STATISTICS_ID = 3;
        internal const int COLUMN_NAME = 4;
        internal const int COLUMN_ORDINAL = 5;
        internal const int NO_RECOMPUTE = 6;
        internal const int FILTER = 7;
        internal const int IS_INCREMENTAL = 8;

        readonly MetadataColumn[] columns;
        #endregion Constants

        /// <summary>
        /// Collection of all the columns (MetaColumns) in this Metadata structure
        /// </summary>
        public ReadOnlyCollection<MetadataColumn> Columns
        {
            get
            {
                // Wraps the array rather than copying it, so callers see the constructor's columns
                // but cannot replace them.
                return Array.AsReadOnly(columns);
            }
        }

        /// <summary>
        /// Statistics Constructor
        /// </summary>
        public Statistics2014()
        {
            // IS_INCREMENTAL is the highest index, so +1 gives 9 slots, one for each constant 0 to
            // 8; a new column needs a new last constant and this size moved to it.
            columns = new MetadataColumn[IS_INCREMENTAL + 1];
            columns[ID_OF_OBJECT] = new MetadataColumn(ID_OF_OBJECT, "id_of_object", typeof(int));
            columns[NAME_OF_OBJECT] = new MetadataColumn(NAME_OF_OBJECT, "name_of_object", typeof(string));
            columns[STATISTICS_NAME] = new MetadataColumn(STATISTICS_NAME, "statistics_name", typeof(string));
            columns[STATISTICS_ID] = new MetadataColumn(STATISTICS_ID, "statistics_id", typeof(int));
            columns[COLUMN_NAME] = new MetadataColumn(COLUMN_NAME, "column_name", typeof(string));
            columns[COLUMN_ORDINAL] = new MetadataColumn(COLUMN_ORDINAL, "column_ordinal", typeof(int));
            columns[NO_RECOMPUTE] = new MetadataColumn(NO_RECOMPUTE, "no_recompute", typeof(bool));
            columns[FILTER] = new MetadataColumn(FILTER, "filter", typeof(string));
            columns[IS_INCREMENTAL] = new MetadataColumn(IS_INCREMENTAL, "is_incremental", typeof(bool));
        }

        /// <summary>
        /// Creates data table for this metadata structure
        /// </summary>
        /// <returns>New data table for this metadata</returns>
        public static DataTable CreateDataTable()
        {
            DataTable ret = new DataTable("Statistics2008")
            {
                Columns =
                {
                    { "id_of_object", Type.GetType("System.Int32") },
                    { "name_of_object", Type.GetType("System.String") },
                    { "statistics_name", Type.GetType("System.String") },
                    { "statistics_id", Type.GetType("System.Int32") },
                    { "column_name", Type.GetType("System.String") },
                    { "column_ordinal", Type.GetType("System.Int32") },
                    { "no_recompute", Type.GetType("System.Boolean") },
                    { "filter", Type.GetType("System.String") },
                    { "is_incremental", Type.GetType("System.Boolean") }
                }
            };
            return ret;
        }

        /// <summary>
        /// Use to get the query to fill the SchemaMetadata with the
        /// statistics data
        /// </summary>
        /// <returns></returns>
        public static string GetQuery()
        {
            StreamReader reader;
            // The resource name is the namespace-qualified path inside the assembly; if no such
            // resource is embedded, the stream is null and the StreamReader constructor throws.
            reader = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2014.statistics2014.sql"));
            String query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        internal static string GetQueryById(int id)
        {
            // Appends with AND, so the loaded query must already end inside a WHERE clause with
            // its table aliased t1; for id 7 the text ends with "AND t1.object_id=7".
            return String.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.object_id={1}", GetQuery(), id);
        }
    }
}
