/*
 * Describes the same four columns as FulltextIndexColumns2000, but all typed Int32. They are held
 * as a read-only MetadataColumn array and as an empty typed DataTable in matching order. GetQuery
 * reads its script from the Queries2005 resource folder. GetQueryById narrows that script with a
 * new WHERE clause on t1.object_id, rather than the AND condition the 2000 class uses.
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
        public class FulltextIndexColumns2005
        {
            #region Constants

            internal const string TABLE_NAME = "FulltextIndexColumns2005";

            internal const string FILE_NAME = "fulltext_index_columns2005.sql";

            internal const int OBJECT_ID = 0;

            internal const int COLUMN_ID = 1;

            internal const int TYPE_COLUMN_ID = 2;

            internal const int LANGUAGE_ID = 3;

            #endregion

            private readonly MetadataColumn[] columns;

            public ReadOnlyCollection<MetadataColumn> Columns => new ReadOnlyCollection<MetadataColumn>(this.columns);

            public FulltextIndexColumns2005()
            {
                this.columns = new MetadataColumn[4];
                this.columns[0] = new MetadataColumn(0, "object_id", typeof(int));
                // Column ids are Int32 here but Int16 in the 2000 class. The constant values are
                // the same in both, so code indexing by them still has to unbox with the type of
                // the layout it reads.
                this.columns[1] = new MetadataColumn(1, "column_id", typeof(int));
                this.columns[2] = new MetadataColumn(2, "type_column_id", typeof(int));
                this.columns[3] = new MetadataColumn(3, "language_id", typeof(int));
            }

            public static DataTable CreateDataTable() => new DataTable(TABLE_NAME) { Columns = {
                { "object_id", System.Type.GetType("System.Int32") },
                { "column_id", System.Type.GetType("System.Int32") },
                { "type_column_id", System.Type.GetType("System.Int32") },
                { "language_id", System.Type.GetType("System.Int32") } } };

            public static string GetQuery()
            {
                // Reads the Queries2005 resource on every call. A missing resource surfaces as
                // ArgumentNullException from the StreamReader constructor.
                var stream = new StreamReader(Assembly.GetAssembly(typeof(Scripting)).GetManifestResourceStream("SelsaRen.Common.Scripting.Queries2005.fulltext_index_columns2005.sql"));
                var result = stream.ReadToEnd();
                stream.Close();

                return result;
            }

            /// <summary>
            /// Opens a WHERE clause, so the script must not end inside one of its own. Id 5 gives
            /// the script, CRLF, then "WHERE t1.object_id=5".
            /// </summary>
            internal static string GetQueryById(int id) => string.Format(CultureInfo.InvariantCulture, "{0}\r\nWHERE t1.object_id={1}", GetQuery(), id);
        }
    }
}
