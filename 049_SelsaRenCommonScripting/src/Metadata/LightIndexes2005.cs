/*
 * Describes a six-column result set of index headers for the 2005 query files and loads its SQL.
 * Each row gives the owning table id, the index id and name, an index_type byte, and Boolean
 * primary-key and unique-constraint flags. The constructor's MetadataColumn list and
 * CreateDataTable share names, types and order, and the constants are the ordinals used when
 * reading rows. GetQuery reads light_indexes2005.sql from the Queries2005 folder of the assembly
 * that holds Scripting.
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
    public class LightIndexes2005
    {
        internal const string TABLE_NAME = "Indexes2005";
        internal const string FILE_NAME = "indexes2005.sql";
        internal const int PARENT_TABLE_ID = 0;
        internal const int INDEX_ID = 1;
        internal const int INDEX_NAME = 2;
        /// <summary>
        /// INDEX_TYPE points at a Byte column, so its value must be unboxed as byte; unboxing it
        /// straight to int throws.
        /// </summary>
        internal const int INDEX_TYPE = 3;
        internal const int IS_PRIMARY_KEY = 4;
        internal const int IS_UNIQUE_CONSTRAINT = 5;

        private readonly MetadataColumn[] columns;

        public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public LightIndexes2005()
        {
            var list = new List<MetadataColumn>
            {
                new MetadataColumn(0, "parent_table_id", typeof(System.Int32)),
                new MetadataColumn(1, "index_id", typeof(System.Int32)),
                new MetadataColumn(2, "index_name", typeof(System.String)),
                new MetadataColumn(3, "index_type", typeof(System.Byte)),
                new MetadataColumn(4, "is_primary_key", typeof(System.Boolean)),
                new MetadataColumn(5, "is_unique_constraint", typeof(System.Boolean))
            };

            columns = list.ToArray();
        }

        public static DataTable CreateDataTable()
        {
            DataTable dt = new DataTable(TABLE_NAME);

            dt.Columns.Add("parent_table_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("index_id", System.Type.GetType("System.Int32"));
            dt.Columns.Add("index_name", System.Type.GetType("System.String"));
            dt.Columns.Add("index_type", System.Type.GetType("System.Byte"));
            dt.Columns.Add("is_primary_key", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("is_unique_constraint", System.Type.GetType("System.Boolean"));

            return dt;
        }

        public static string GetQuery()
        {
            // A missing resource gives a null stream, and the StreamReader constructor then throws
            // ArgumentNullException.
            var reader = new StreamReader(
                Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries2005.light_indexes2005.sql"));

            var query = reader.ReadToEnd();
            reader.Close();
            return query;
        }
    }
}
