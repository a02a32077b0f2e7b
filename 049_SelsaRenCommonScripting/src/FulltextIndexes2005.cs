/*
 * Describes a seven-column full-text index result set: three ids, an enabled flag, two state
 * columns held as text, and the catalog name. The columns are held in a read-only MetadataColumn
 * array and in a matching empty DataTable, both ordered by the constants. GetQuery reads from the
 * Queries2005 resource folder, and GetQueryById opens a WHERE clause on t1.object_id.
 */
namespace SelsaRen.Common.Scripting
{
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    namespace Metadata
    {
        public class FulltextIndexes2005
        {
            #region Constants

            internal const string TABLE_NAME = "FulltextIndexes2005";

            internal const string FILE_NAME = "fulltext_indexes2005.sql";

            internal const int TABLE_ID = 0;

            internal const int UNIQUE_INDEX_ID = 1;

            internal const int FULLTEXT_CATALOG_ID = 2;

            internal const int IS_ENABLED = 3;

            internal const int CHANGE_TRACKING_STATE = 4;

            internal const int CRAWL_TYPE = 5;

            internal const int FULLTEXT_CATALOG_NAME = 6;

            #endregion

            private readonly MetadataColumn[] columns;

            public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(this.columns);

            public FulltextIndexes2005()
            {
                // Seven slots for ordinals 0 to 6. All ids are Int32 here, while
                // FulltextIndexes2000 uses Int16 for the unique index id and catalog id.
                this.columns = new MetadataColumn[7];
                this.columns[0] = new MetadataColumn(0, "table_id", typeof(int));
                this.columns[1] = new MetadataColumn(1, "unique_index_id", typeof(int));
                this.columns[2] = new MetadataColumn(2, "fulltext_catalog_id", typeof(int));
                // is_enabled is Boolean, and ordinals 4 and 5 are strings in both forms, so read
                // them as text.
                this.columns[3] = new MetadataColumn(3, "is_enabled", typeof(bool));
                this.columns[4] = new MetadataColumn(4, "change_tracking_state", typeof(string));
                this.columns[5] = new MetadataColumn(5, "crawl_type", typeof(string));
                this.columns[6] = new MetadataColumn(6, "fulltext_catalog_name", typeof(string));
            }

            /// <summary>
            /// Same seven columns and types as the constructor. The catalog name uses
            /// typeof(string), which resolves to the same Type as "System.String".
            /// </summary>
            public static DataTable CreateDataTable() => new DataTable(TABLE_NAME) { Columns = {
                { "table_id", System.Type.GetType("System.Int32") },
                { "unique_index_id", System.Type.GetType("System.Int32") },
                { "fulltext_catalog_id", System.Type.GetType("System.Int32") },
                { "is_enabled", System.Type.GetType("System.Boolean") },
                { "change_tracking_state", System.Type.GetType("System.String") },
                { "crawl_type", System.Type.GetType("System.String") },
                { "fulltext_catalog_name", typeof(string) } } };

            public static string GetQuery()
            {
                // Reads the Queries2005 resource on every call. A missing resource makes the
                // StreamReader constructor throw ArgumentNullException.
                var stream = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.fulltext_indexes2005.sql"));
                var result = stream.ReadToEnd();
                stream.Close();

                return result;
            }

            /// <summary>
            /// The filter names the script's own column t1.object_id, not the result column
            /// table_id, and opens a new WHERE clause. Id 9 gives the script, CRLF, then "WHERE
            /// t1.object_id=9".
            /// </summary>
            internal static string GetQueryById(int id) => string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}
