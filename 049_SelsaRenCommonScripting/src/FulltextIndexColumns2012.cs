/*
 * Describes five columns of full-text indexed columns: the four Int32 ids of
 * FulltextIndexColumns2005 plus a Boolean statistical_semantics at ordinal 4. They are held as a
 * read-only MetadataColumn array and as an empty typed DataTable in the same order. GetQuery reads
 * the script from the Queries2012 resource folder, and GetQueryById adds a WHERE clause on
 * t1.object_id.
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
        public class FulltextIndexColumns2012
        {
            #region Constants

            internal const string TABLE_NAME = "FulltextIndexColumns2005";

            internal const string FILE_NAME = "fulltext_index_columns2005.sql";

            internal const int OBJECT_ID = 0;

            internal const int COLUMN_ID = 1;

            internal const int TYPE_COLUMN_ID = 2;

            internal const int LANGUAGE_ID = 3;

            internal const int STATISTICAL_SEMANTICS = 4;

            #endregion

            private readonly MetadataColumn[] columns;

            public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(this.columns);

            public FulltextIndexColumns2012()
            {
                // Five slots. Ordinals 0 to 3 match FulltextIndexColumns2005, so code using those
                // constants reads either layout the same way, and only ordinal 4 is new.
                this.columns = new MetadataColumn[5];
                this.columns[0] = new MetadataColumn(0, "object_id", typeof(int));
                this.columns[1] = new MetadataColumn(1, "column_id", typeof(int));
                this.columns[2] = new MetadataColumn(2, "type_column_id", typeof(int));
                this.columns[3] = new MetadataColumn(3, "language_id", typeof(int));
                // The one Boolean column; unbox it as bool.
                this.columns[4] = new MetadataColumn(4, "statistical_semantics", typeof(bool));
            }

            /// <summary>
            /// Adds the same five columns in constructor order, ending with the Boolean one.
            /// </summary>
            public static DataTable CreateDataTable() => new DataTable(TABLE_NAME) { Columns = {
                { "object_id", System.Type.GetType("System.Int32") },
                { "column_id", System.Type.GetType("System.Int32") },
                { "type_column_id", System.Type.GetType("System.Int32") },
                { "language_id", System.Type.GetType("System.Int32") },
                { "statistical_semantics", System.Type.GetType("System.Boolean") } } };

            public static string GetQuery()
            {
                // Reads from the Queries2012 resource folder. The resource name here is a literal,
                // not built from FILE_NAME.
                var stream = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2012.fulltext_index_columns2012.sql"));
                var result = stream.ReadToEnd();
                stream.Close();

                return result;
            }

            /// <summary>
            /// Same WHERE form as FulltextIndexColumns2005. Id 5 gives the script, CRLF, then
            /// "WHERE t1.object_id=5".
            /// </summary>
            internal static string GetQueryById(int id) => string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}
