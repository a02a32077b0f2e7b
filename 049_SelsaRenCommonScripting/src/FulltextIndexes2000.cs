/*
 * Describes which table carries a full-text index, through which unique index and into which
 * catalog. The four columns are held as a read-only MetadataColumn array and as an equivalent
 * empty DataTable, both ordered as the constants number them. GetQuery loads its SQL from an
 * embedded resource, and GetQueryById appends an AND condition on t1.id.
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
        public class FulltextIndexes2000
        {
            #region Constants

            internal const string TABLE_NAME = "FulltextIndexes2000";

            internal const string FILE_NAME = "fulltext_indexes2000.sql";

            internal const int TABLE_ID = 0;

            internal const int UNIQUE_INDEX_ID = 1;

            internal const int FULLTEXT_CATALOG_ID = 2;

            internal const int FULLTEXT_CATALOG_NAME = 3;

            #endregion

            private readonly MetadataColumn[] columns;

            public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(this.columns);

            public FulltextIndexes2000()
            {
                this.columns = new MetadataColumn[4];
                this.columns[0] = new MetadataColumn(0, "table_id", typeof(int));
                // Unique index id and catalog id are Int16, table id is Int32, and the catalog
                // name is a string. CreateDataTable declares the same types, mixing Type.GetType
                // and typeof with identical results.
                this.columns[1] = new MetadataColumn(1, "unique_index_id", typeof(short));
                this.columns[2] = new MetadataColumn(2, "fulltext_catalog_id", typeof(short));
                this.columns[3] = new MetadataColumn(3, "fulltext_catalog_name", typeof(string));
            }

            public static DataTable CreateDataTable() => new DataTable(TABLE_NAME) { Columns = {
                { "table_id", System.Type.GetType("System.Int32") },
                { "unique_index_id", System.Type.GetType("System.Int16") },
                { "fulltext_catalog_id", System.Type.GetType("System.Int16") },
                { "fulltext_catalog_name", typeof(string) } } };

            public static string GetQuery()
            {
                // Reads from the Queries folder on every call, with no caching.
                var stream = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.fulltext_indexes2000.sql"));
                var result = stream.ReadToEnd();
                stream.Close();

                return result;
            }

            /// <summary>
            /// Extends an existing WHERE clause with "AND t1.id=", so the script must already
            /// contain one and end inside it. Id 9 gives the script, CRLF, then "AND t1.id=9".
            /// </summary>
            internal static string GetQueryById(int id) => string.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.id={1}", GetQuery(), id);
        }
    }
}
