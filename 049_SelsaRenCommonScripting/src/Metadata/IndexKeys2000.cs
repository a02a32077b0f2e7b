/*
 * Describes the shape of one index-key result set and supplies the SQL that fills it. The
 * constructor builds MetadataColumn descriptors and CreateDataTable builds a matching empty
 * DataTable, both with the same five names, types and order. The integer constants give each
 * column's ordinal for reading rows. GetQuery and GetQueryById load SQL text embedded as resources
 * in the assembly that holds Scripting, and the by-id variant substitutes one object id into its
 * text.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// productline: 1, 2, 3, 4
    /// </summary>
    public class IndexKeys2000
    {
        internal const string TABLE_NAME = "IndexKeys2000";
        internal const string FILE_NAME = "index_keys2000.sql";
        internal const int PARENT_TABLE_ID = 0;
        /// <summary>
        /// Ordinals 0 to 4 match both the MetadataColumn ids and the DataTable column order below,
        /// so adding or moving a column means changing all three together.
        /// </summary>
        internal const int INDEX_ID = 1;
        internal const int COLUMN_ID = 2;
        internal const int KEY_ORDINAL = 3;
        internal const int IS_DESCENDING = 4;

        private readonly MetadataColumn[] columns;

        public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
        {
            // Array.AsReadOnly wraps the array without copying it, so callers cannot add or
            // replace entries, though each MetadataColumn's Name and Id setters stay writable.
            get { return Array.AsReadOnly(columns); }
        }

        public IndexKeys2000()
        {
            var list = new List<MetadataColumn>
            {
                new MetadataColumn(0, "parent_table_id", typeof(System.Int32)),
                new MetadataColumn(1, "index_id", typeof(System.Int16)),
                new MetadataColumn(2, "column_id", typeof(System.Int16)),
                new MetadataColumn(3, "key_ordinal", typeof(System.Int16)),
                new MetadataColumn(4, "is_descending", typeof(System.Int32))
            };

            columns = list.ToArray();
        }

        public static DataTable CreateDataTable()
        {
            DataTable dt = new DataTable(TABLE_NAME);

            dt.Columns.Add("parent_table_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("index_id", System.Type.GetType("System.Int16"));
            dt.Columns.Add("column_id", System.Type.GetType("System.Int16"));
            dt.Columns.Add("key_ordinal", System.Type.GetType("System.Int16"));
            dt.Columns.Add("is_descending", System.Type.GetType("System.Int32"));

            return dt;
        }

        public static string GetQuery()
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries.index_keys2000.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        internal static string GetQueryById(int id)
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries.index_keys_by_id2000.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            // The loaded text is itself the format string, so each {0} in it becomes the id under
            // invariant culture, e.g. 42 gives 42; literal braces in the SQL must be doubled or
            // Format throws FormatException.
            return string.Format(
                CultureInfo.InvariantCulture,
                query,
                id);
        }
    }
}
