/*
 * Describes the index-key result set for the 2008 query files and supplies its SQL. The eight
 * columns, their types and their ordinals are the same as in IndexKeys2005, while both queries
 * come from the Queries2008 resource folder. The constructor's MetadataColumn list and
 * CreateDataTable's columns share names, types and order, and the constants give each column's
 * position when reading rows. Unlike the 2005 class, GetQueryById loads its own resource and fills
 * a placeholder instead of appending a filter.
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
    public class IndexKeys2008
    {
        internal const string TABLE_NAME = "IndexKeys2008";
        internal const string FILE_NAME = "index_keys2008.sql";
        internal const int PARENT_TABLE_ID = 0;
        internal const int INDEX_ID = 1;
        internal const int COLUMN_ID = 2;
        internal const int KEY_ORDINAL = 3;
        internal const int IS_DESCENDING_KEY = 4;
        internal const int PARTITION_ORDINAL = 5;
        internal const int IS_INCLUDED_COLUMN = 6;
        /// <summary>
        /// Ordinal 7 is the last column, so a new column needs a new constant, a constructor entry
        /// and a CreateDataTable entry at the same position.
        /// </summary>
        internal const int INDEX_COLUMN_ID = 7;

        private readonly MetadataColumn[] columns;

        public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public IndexKeys2008()
        {
            var list = new List<MetadataColumn>
            {
                new MetadataColumn(0, "parent_table_id", typeof(System.Int32)),
                new MetadataColumn(1, "index_id", typeof(System.Int32)),
                new MetadataColumn(2, "column_id", typeof(System.Int32)),
                new MetadataColumn(3, "key_ordinal", typeof(System.Byte)),
                new MetadataColumn(4, "is_descending_key", typeof(System.Boolean)),
                new MetadataColumn(5, "partition_ordinal", typeof(System.Byte)),
                new MetadataColumn(6, "is_included_column", typeof(System.Boolean)),
                new MetadataColumn(7, "index_column_id", typeof(System.Int32))
            };

            columns = list.ToArray();
        }

        public static DataTable CreateDataTable()
        {
            DataTable dt = new DataTable(TABLE_NAME);

            // These column types must agree with the MetadataColumn types in the constructor; for
            // example, key_ordinal is Byte in both.
            dt.Columns.Add("parent_table_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("index_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("column_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("key_ordinal", System.Type.GetType("System.Byte"));
            dt.Columns.Add("is_descending_key", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("partition_ordinal", System.Type.GetType("System.Byte"));
            dt.Columns.Add("is_included_column", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("index_column_id", System.Type.GetType("System.Int32"));

            return dt;
        }

        public static string GetQuery()
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries2008.index_keys2008.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }

        internal static string GetQueryById(int id)
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries2008.index_keys_by_id2008.sql"));

            var query = reader.ReadToEnd();
            reader.Close();

            // The resource text acts as the format string, so each {0} becomes the id in invariant
            // culture and 1234 prints without group separators; unescaped braces elsewhere in the
            // SQL make Format throw.
            return string.Format(
                CultureInfo.InvariantCulture,
                query,
                id);
        }
    }
}
