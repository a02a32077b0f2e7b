/*
 * Describes the seven-column index-header result set for the 2008 query files and loads its SQL.
 * It repeats the LightIndexes2005 columns and adds a Boolean spatial-index flag at ordinal 6. The
 * constructor and CreateDataTable build matching column lists, and the constants give the read
 * ordinals. LightIndexes2012 inherits from this class, reuses INDEX_TYPE and builds its query by
 * rewriting the text that GetQuery returns, so the exact wording of that text's type filter is
 * part of the contract with the derived class.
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
    public class LightIndexes2008
    {
        internal const string TABLE_NAME = "Indexes2008";
        internal const string FILE_NAME = "indexes2008.sql";
        internal const int PARENT_TABLE_ID = 0;
        internal const int INDEX_ID = 1;
        internal const int INDEX_NAME = 2;
        internal const int INDEX_TYPE = 3;
        internal const int IS_PRIMARY_KEY = 4;
        internal const int IS_UNIQUE_CONSTRAINT = 5;
        /// <summary>
        /// Ordinals 0 to 5 equal those of LightIndexes2005, so row-reading code can use either
        /// class's constants for those columns.
        /// </summary>
        internal const int IS_SPATIAL_INDEX = 6;

        private readonly MetadataColumn[] columns;

        public System.Collections.ObjectModel.ReadOnlyCollection<MetadataColumn> Columns
        {
            get { return Array.AsReadOnly(columns); }
        }

        public LightIndexes2008()
        {
            var list = new List<MetadataColumn>
            {
                new MetadataColumn(0, "parent_table_id", typeof(System.Int32)),
                new MetadataColumn(1, "index_id", typeof(System.Int32)),
                new MetadataColumn(2, "index_name", typeof(System.String)),
                new MetadataColumn(3, "index_type", typeof(System.Byte)),
                new MetadataColumn(4, "is_primary_key", typeof(System.Boolean)),
                new MetadataColumn(5, "is_unique_constraint", typeof(System.Boolean)),
                new MetadataColumn(6, "is_spatial_index", typeof(System.Boolean))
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
            dt.Columns.Add("is_spatial_index", System.Type.GetType("System.Boolean"));

            return dt;
        }

        public static string GetQuery()
        {
            // Resolving the assembly through the Scripting type makes the lookup target the
            // assembly that defines Scripting rather than the calling one.
            var assembly = Assembly.GetAssembly(typeof(Scripting));
            var resourceStream = assembly.GetManifestResourceStream(
                    $"SelsaRen.Common.Scripting.Queries2008.light_indexes2008.sql");

            // A null stream from an unknown resource name makes this constructor throw
            // ArgumentNullException.
            var reader = new StreamReader(resourceStream);
            var query = reader.ReadToEnd();
            reader.Close();

            return query;
        }
    }
}
