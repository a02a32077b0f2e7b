/*
 * Describes the four-column result set of full-text indexed columns. The columns are held once as
 * a MetadataColumn array exposed read-only and once as an empty typed DataTable, and the constants
 * give each column's shared ordinal. GetQuery loads the SQL from an embedded resource.
 * GetQueryById extends that SQL with an extra AND condition on t1.id instead of opening a new
 * WHERE clause.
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
        public class FulltextIndexColumns2000
        {
            #region Constants

            internal const string TABLE_NAME = "FulltextIndexColumns2000";

            internal const string FILE_NAME = "fulltext_index_columns2000.sql";

            internal const int OBJECT_ID = 0;

            internal const int COLUMN_ID = 1;

            internal const int TYPE_COLUMN_ID = 2;

            internal const int LANGUAGE_ID = 3;

            #endregion

            private readonly MetadataColumn[] columns;

            public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(this.columns);

            public FulltextIndexColumns2000()
            {
                // Four slots for ordinals 0 to 3. The first argument of each entry matches its
                // slot.
                this.columns = new MetadataColumn[4];
                this.columns[0] = new MetadataColumn(0, "object_id", typeof(int));
                // Column id and type column id are Int16 here, while object id and language id are
                // Int32. CreateDataTable declares the same types in the same order.
                this.columns[1] = new MetadataColumn(1, "column_id", typeof(short));
                this.columns[2] = new MetadataColumn(2, "type_column_id", typeof(short));
                this.columns[3] = new MetadataColumn(3, "language_id", typeof(int));
            }

            public static DataTable CreateDataTable() => new DataTable(TABLE_NAME) { Columns = {
                { "object_id", System.Type.GetType("System.Int32") },
                { "column_id", System.Type.GetType("System.Int16") },
                { "type_column_id", System.Type.GetType("System.Int16") },
                { "language_id", System.Type.GetType("System.Int32") } } };

            public static string GetQuery()
            {
                // Reads the Queries resource folder on every call, with no caching.
                var stream = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries.fulltext_index_columns2000.sql"));
                var result = stream.ReadToEnd();
                stream.Close();

                return result;
            }

            /// <summary>
            /// Appends "AND t1.id=" rather than WHERE, so the script must already end inside a
            /// WHERE clause for the result to parse. Id 5 gives the script, CRLF, then "AND
            /// t1.id=5".
            /// </summary>
            internal static string GetQueryById(int id) => string.Format(CultureInfo.InvariantCulture, "{0}\r\nAND t1.id={1}", GetQuery(), id);
        }
    }
}
