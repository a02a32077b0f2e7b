/*
 * Describes the four-column full-text catalog result set. The columns are kept both as a
 * MetadataColumn array exposed read-only and as an empty typed DataTable, in the order the
 * constants index. GetQuery loads the SQL from an embedded resource. The string overload narrows
 * it to one catalog by turning the id text into an integer literal or NULL through ToSqlId.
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
        public class FulltextCatalogs2000
        {
            #region Constants

            internal const string TABLE_NAME = "FulltextCatalogs2000";

            internal const string FILE_NAME = "fulltext_catalogs2000.sql";

            internal const int FULLTEXT_CATALOG_ID = 0;

            internal const int FULLTEXT_CATALOG_NAME = 1;

            internal const int FULLTEXT_CATALOG_PATH = 2;

            internal const int FULLTEXT_CATALOG_STATUS = 3;

            #endregion

            private readonly MetadataColumn[] columns;

            public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(this.columns);

            public FulltextCatalogs2000()
            {
                this.columns = new MetadataColumn[4];
                // Catalog id and status are Int16 in both forms. A reader that unboxes them as int
                // throws InvalidCastException.
                this.columns[0] = new MetadataColumn(0, "fulltext_catalog_id", typeof(short));
                this.columns[1] = new MetadataColumn(1, "fulltext_catalog_name", typeof(string));
                this.columns[2] = new MetadataColumn(2, "fulltext_catalog_path", typeof(string));
                this.columns[3] = new MetadataColumn(3, "fulltext_catalog_status", typeof(short));
            }

            public static DataTable CreateDataTable() => new DataTable(TABLE_NAME) { Columns = {
                { "fulltext_catalog_id", System.Type.GetType("System.Int16") },
                { "fulltext_catalog_name", System.Type.GetType("System.String") },
                { "fulltext_catalog_path", System.Type.GetType("System.String") },
                { "fulltext_catalog_status", System.Type.GetType("System.Int16") } } };

            public static string GetQuery()
            {
                // Reads from the Queries resource folder with the same null-stream behaviour as
                // every other GetQuery here.
                var stream = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.fulltext_catalogs2000.sql"));
                var result = stream.ReadToEnd();
                stream.Close();

                return result;
            }

            /// <summary>
            /// Appends CRLF, then "WHERE t1.ftcatid=" followed by ToSqlId's output. For example, id
            /// "7" gives the script followed by "WHERE t1.ftcatid=7".
            /// </summary>
            public static string GetQuery(string id) => string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.ftcatid={1}", GetQuery(), ToSqlId(id));

            /// <summary>
            /// Only text that parses as an Int32 reaches the SQL, and it is re-formatted first: "
            /// +007 " becomes "7", because NumberStyles.Integer allows surrounding spaces and a
            /// leading sign. Null, "abc" and the overflowing "99999999999" all become NULL, and
            /// under standard SQL a comparison with NULL matches no rows.
            /// </summary>
            private static string ToSqlId(string id)
            {
                int value;
                return int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                    ? value.ToString(CultureInfo.InvariantCulture)
                    : "NULL";
            }
        }
    }
}
