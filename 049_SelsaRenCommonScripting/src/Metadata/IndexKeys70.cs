/*
 * Describes the four-column index-key result set for the 7.0 query files and supplies its SQL. It
 * lacks the descending flag of the 2000 shape, and its id and ordinal columns are Int16. The
 * constructor and CreateDataTable list the same columns in the same order, and the constants give
 * the read ordinals. Both query methods load embedded resources from the Queries folder of the
 * assembly that holds Scripting.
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
    public class IndexKeys70
    {
        internal const string TABLE_NAME = "IndexKeys70";
        internal const string FILE_NAME = "index_keys70.sql";
        internal const int PARENT_TABLE_ID = 0;
        internal const int INDEX_ID = 1;
        internal const int COLUMN_ID = 2;
        internal const int KEY_ORDINAL = 3;

        private readonly MetadataColumn[] columns;

        public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public IndexKeys70()
        {
            var list = new List<MetadataColumn>
            {
                new MetadataColumn(0, "parent_table_id", typeof(System.Int32)),
                new MetadataColumn(1, "index_id", typeof(System.Int16)),
                new MetadataColumn(2, "column_id", typeof(System.Int16)),
                new MetadataColumn(3, "key_ordinal", typeof(System.Int16))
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

            return dt;
        }

        public static string GetQuery()
        {
            // The resource name is built from FILE_NAME, giving
            // SelsaRen.Common.Scripting.Queries.index_keys70.sql, so renaming that constant
            // changes which resource is loaded.
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries.{FILE_NAME}"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        internal static string GetQueryById(int id)
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries.index_keys_by_id70.sql"));

            var query = reader.ReadToEnd();
            reader.Close();

            // The by-id text is a format string whose {0} receives the id, so 7 prints as 7; any
            // literal braces in it must be doubled.
            return string.Format(
                CultureInfo.InvariantCulture,
                query,
                id);
        }
    }
}
