/*
 * Describes a six-column result set of index headers for the 2000 query files and loads its SQL.
 * Each row carries the owning table id, the index id and name, and three Int32 flag columns for
 * primary key, unique key and plain index. The constructor and CreateDataTable build matching
 * column lists, and the constants give the ordinals for reading rows. GetQuery reads the
 * light_indexes2000.sql resource from the assembly that holds Scripting.
 */
namespace SelsaRen.Common.Scripting.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// productline: 1, 2, 3, 4
    /// </summary>
    public class LightIndexes2000
    {
        internal const string TABLE_NAME = "Indexes2000";
        internal const string FILE_NAME = "indexes2000.sql";

        internal const int PARENT_TABLE_ID = 0;
        internal const int INDEX_ID = 1;
        internal const int INDEX_NAME = 2;
        internal const int IS_PK = 3;
        internal const int IS_UK = 4;
        /// <summary>
        /// The flag columns are typed Int32 rather than Boolean as in the later index classes, so a
        /// reader that unboxes them straight to bool would throw InvalidCastException.
        /// </summary>
        internal const int IS_INDEX = 5;

        private readonly MetadataColumn[] columns;

        public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public LightIndexes2000()
        {
            var ms = new List<MetadataColumn>();

            ms.Add(new MetadataColumn(0, "parent_table_id", typeof(System.Int32)));
            ms.Add(new MetadataColumn(1, "index_id", typeof(System.Int16)));
            ms.Add(new MetadataColumn(2, "index_name", typeof(System.String)));
            ms.Add(new MetadataColumn(3, "is_pk", typeof(System.Int32)));
            ms.Add(new MetadataColumn(4, "is_uk", typeof(System.Int32)));
            ms.Add(new MetadataColumn(5, "is_index", typeof(System.Int32)));

            columns = ms.ToArray();
        }

        public static DataTable CreateDataTable()
        {
            // TABLE_NAME gives the DataTable the name "Indexes2000", which differs from the class
            // name.
            DataTable dt = new DataTable(TABLE_NAME);

            dt.Columns.Add("parent_table_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("index_id", System.Type.GetType("System.Int16"));
            dt.Columns.Add("index_name", System.Type.GetType("System.String"));
            dt.Columns.Add("is_pk", System.Type.GetType("System.Int32"));
            dt.Columns.Add("is_uk", System.Type.GetType("System.Int32"));
            dt.Columns.Add("is_index", System.Type.GetType("System.Int32"));

            return dt;
        }

        public static string GetQuery()
        {
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries.light_indexes2000.sql"));
            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }
    }
}
